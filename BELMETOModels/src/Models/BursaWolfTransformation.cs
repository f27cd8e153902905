using System;
using System.Collections.Generic;

namespace BELMETO.Models
{
    /// <summary>
    /// Seven-parameter similarity transformation (three rotations, one scale, three translations)
    /// fitted by least squares to pairs of points known in two frames:
    ///
    ///     target = T + s * R * source
    ///
    /// AddControlPoint takes the target point first and the source point second; TransformCoordinate
    /// maps a source point into the target frame. For the TBM check the target is the survey
    /// (easting, northing, level) and the source is the machine frame (X lateral, Y forward along
    /// the axis, Z up, origin at the cutter head), so TransformCoordinate(0, 0, 0) is the head.
    ///
    /// R = Rz(kappa) * Rx(omega) * Ry(phi): phi turns about the machine axis (Y), omega then about
    /// the lateral axis (X) and kappa about the vertical (Z), each right-handed, in radians. So
    /// omega is the inclination of the axis, kappa turns it in plan and phi is the roll about it.
    ///
    /// The fit is closed-form (Horn's quaternion solution, with the least-squares scale), so
    /// exact points give the parameters exactly. With fewer than three points there is no fit:
    /// the results stay 0, no residuals are given and TransformCoordinate leaves its outputs as
    /// they are.
    /// </summary>
    public class BursaWolfTransformation
    {
        private readonly List<double[]> targets = new List<double[]>();
        private readonly List<double[]> sources = new List<double[]>();
        private readonly List<DTMPoint> residuals = new List<DTMPoint>();

        private double[,] rotation;
        private double scale;
        private double translationX;
        private double translationY;
        private double translationZ;
        private double omega;
        private double phi;
        private double kappa;

        /// <summary>
        /// Adds a pair: the point in the target frame (x1, y1, z1) and the same point in the source
        /// frame (x2, y2, z2).
        /// </summary>
        public void AddControlPoint(double x1, double y1, double z1, double x2, double y2, double z2)
        {
            targets.Add(new[] { x1, y1, z1 });
            sources.Add(new[] { x2, y2, z2 });
        }

        /// <summary>
        /// Fits the transformation to the pairs added so far and works out their residuals. Fewer
        /// than three pairs, or source points that all coincide, leave it unsolved.
        /// </summary>
        public void InitialiseTransformation()
        {
            rotation = null;
            scale = omega = phi = kappa = 0;
            translationX = translationY = translationZ = 0;
            residuals.Clear();

            int n = targets.Count;
            if (n < 3)
            {
                return;
            }

            double[] targetMean = Mean(targets);
            double[] sourceMean = Mean(sources);

            // Cross-covariance of the centred points: s[j, k] = sum of source_j * target_k.
            double[,] s = new double[3, 3];
            double sourceSquares = 0;
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    double b = sources[i][j] - sourceMean[j];
                    sourceSquares += b * b;
                    for (int k = 0; k < 3; k++)
                    {
                        s[j, k] += b * (targets[i][k] - targetMean[k]);
                    }
                }
            }
            if (sourceSquares == 0)
            {
                return;
            }

            // Horn: the unit quaternion that turns the source onto the target is the eigenvector
            // of the largest eigenvalue of this symmetric matrix.
            double[,] horn =
            {
                { s[0, 0] + s[1, 1] + s[2, 2], s[1, 2] - s[2, 1], s[2, 0] - s[0, 2], s[0, 1] - s[1, 0] },
                { s[1, 2] - s[2, 1], s[0, 0] - s[1, 1] - s[2, 2], s[0, 1] + s[1, 0], s[2, 0] + s[0, 2] },
                { s[2, 0] - s[0, 2], s[0, 1] + s[1, 0], -s[0, 0] + s[1, 1] - s[2, 2], s[1, 2] + s[2, 1] },
                { s[0, 1] - s[1, 0], s[2, 0] + s[0, 2], s[1, 2] + s[2, 1], -s[0, 0] - s[1, 1] + s[2, 2] },
            };
            double[] q = LargestEigenvector(horn);
            double q0 = q[0], qx = q[1], qy = q[2], qz = q[3];
            double[,] r =
            {
                { q0 * q0 + qx * qx - qy * qy - qz * qz, 2 * (qx * qy - q0 * qz), 2 * (qx * qz + q0 * qy) },
                { 2 * (qy * qx + q0 * qz), q0 * q0 - qx * qx + qy * qy - qz * qz, 2 * (qy * qz - q0 * qx) },
                { 2 * (qz * qx - q0 * qy), 2 * (qz * qy + q0 * qx), q0 * q0 - qx * qx - qy * qy + qz * qz },
            };

            // Least-squares scale for the residuals in the target frame: sum(target' . R source')
            // over sum(|source'|^2), which is trace(R^T s^T) / sum(|source'|^2).
            double dot = 0;
            for (int j = 0; j < 3; j++)
            {
                for (int k = 0; k < 3; k++)
                {
                    dot += r[k, j] * s[j, k];
                }
            }

            rotation = r;
            scale = dot / sourceSquares;
            translationX = targetMean[0] - scale * (r[0, 0] * sourceMean[0] + r[0, 1] * sourceMean[1] + r[0, 2] * sourceMean[2]);
            translationY = targetMean[1] - scale * (r[1, 0] * sourceMean[0] + r[1, 1] * sourceMean[1] + r[1, 2] * sourceMean[2]);
            translationZ = targetMean[2] - scale * (r[2, 0] * sourceMean[0] + r[2, 1] * sourceMean[1] + r[2, 2] * sourceMean[2]);

            omega = Math.Asin(Math.Max(-1, Math.Min(1, r[2, 1])));
            phi = Math.Atan2(-r[2, 0], r[2, 2]);
            kappa = Math.Atan2(-r[0, 1], r[1, 1]);

            for (int i = 0; i < n; i++)
            {
                double x = 0, y = 0, z = 0;
                TransformCoordinate(sources[i][0], sources[i][1], sources[i][2], ref x, ref y, ref z);
                residuals.Add(new DTMPoint(targets[i][0] - x, targets[i][1] - y, targets[i][2] - z));
            }
        }

        /// <summary>
        /// The residual of the i-th pair in the order added: its target point less its transformed
        /// source point. Null when unsolved or out of range.
        /// </summary>
        public DTMPoint GetControlResidual(int i)
        {
            if (i < 0 || i >= residuals.Count)
            {
                return null;
            }
            return residuals[i];
        }

        /// <summary>
        /// Maps a source-frame point into the target frame. Unsolved, the outputs keep the values
        /// they came in with.
        /// </summary>
        public void TransformCoordinate(double x, double y, double z, ref double X, ref double Y, ref double Z)
        {
            if (rotation == null)
            {
                return;
            }
            double[,] r = rotation;
            X = translationX + scale * (r[0, 0] * x + r[0, 1] * y + r[0, 2] * z);
            Y = translationY + scale * (r[1, 0] * x + r[1, 1] * y + r[1, 2] * z);
            Z = translationZ + scale * (r[2, 0] * x + r[2, 1] * y + r[2, 2] * z);
        }

        /// <summary>Rotation about the X axis (lateral), in radians.</summary>
        public double ResultOmega()
        {
            return omega;
        }

        /// <summary>Rotation about the Y axis (the machine axis), in radians.</summary>
        public double ResultPhi()
        {
            return phi;
        }

        /// <summary>Rotation about the Z axis (vertical), in radians.</summary>
        public double ResultKappa()
        {
            return kappa;
        }

        public double ResultScale()
        {
            return scale;
        }

        public double ResultTranslationX()
        {
            return translationX;
        }

        public double ResultTranslationY()
        {
            return translationY;
        }

        public double ResultTranslationZ()
        {
            return translationZ;
        }

        /// <summary>
        /// The roll about the machine axis, in radians: phi under the rotation order above.
        /// </summary>
        public double ResultRoll
        {
            get { return phi; }
        }

        private static double[] Mean(List<double[]> points)
        {
            double[] mean = new double[3];
            foreach (double[] p in points)
            {
                for (int j = 0; j < 3; j++)
                {
                    mean[j] += p[j] / points.Count;
                }
            }
            return mean;
        }

        /// <summary>
        /// The unit eigenvector of the largest eigenvalue of a symmetric matrix, by cyclic Jacobi
        /// rotations.
        /// </summary>
        private static double[] LargestEigenvector(double[,] matrix)
        {
            int n = matrix.GetLength(0);
            double[,] a = (double[,])matrix.Clone();
            double[,] v = new double[n, n];
            double total = 0;
            for (int i = 0; i < n; i++)
            {
                v[i, i] = 1;
                for (int j = 0; j < n; j++)
                {
                    total += a[i, j] * a[i, j];
                }
            }

            for (int sweep = 0; sweep < 100; sweep++)
            {
                double off = 0;
                for (int p = 0; p < n - 1; p++)
                {
                    for (int q = p + 1; q < n; q++)
                    {
                        off += a[p, q] * a[p, q];
                    }
                }
                if (off <= total * 1e-32)
                {
                    break;
                }

                for (int p = 0; p < n - 1; p++)
                {
                    for (int q = p + 1; q < n; q++)
                    {
                        if (a[p, q] == 0)
                        {
                            continue;
                        }
                        double theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        double t = (theta >= 0 ? 1 : -1) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1));
                        double c = 1 / Math.Sqrt(t * t + 1);
                        double s = t * c;
                        for (int k = 0; k < n; k++)
                        {
                            double akp = a[k, p];
                            double akq = a[k, q];
                            a[k, p] = c * akp - s * akq;
                            a[k, q] = s * akp + c * akq;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double apk = a[p, k];
                            double aqk = a[q, k];
                            a[p, k] = c * apk - s * aqk;
                            a[q, k] = s * apk + c * aqk;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double vkp = v[k, p];
                            double vkq = v[k, q];
                            v[k, p] = c * vkp - s * vkq;
                            v[k, q] = s * vkp + c * vkq;
                        }
                    }
                }
            }

            int largest = 0;
            for (int i = 1; i < n; i++)
            {
                if (a[i, i] > a[largest, largest])
                {
                    largest = i;
                }
            }
            double[] vector = new double[n];
            for (int i = 0; i < n; i++)
            {
                vector[i] = v[i, largest];
            }
            return vector;
        }
    }
}
