using System.Drawing;

namespace BELMETO.Models
{
    /// <summary>
    /// A point of a point cloud: its position, colour and return intensity. Two cloud points are
    /// equal when all of these are equal.
    /// </summary>
    public class CloudPoint : Point3D
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public ushort Intensity { get; set; }

        public CloudPoint()
        {
        }

        public CloudPoint(double x, double y, double z) : base(x, y, z)
        {
        }

        public CloudPoint(double x, double y, double z, byte r, byte g, byte b, ushort intensity) : base(x, y, z)
        {
            R = r;
            G = g;
            B = b;
            Intensity = intensity;
        }

        public override bool Equals(object obj)
        {
            return obj is CloudPoint other && X == other.X && Y == other.Y && Z == other.Z
                && R == other.R && G == other.G && B == other.B && Intensity == other.Intensity;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = X.GetHashCode();
                hash = hash * 31 + Y.GetHashCode();
                hash = hash * 31 + Z.GetHashCode();
                return hash * 31 + ((R << 16) | (G << 8) | B) + Intensity;
            }
        }
    }

    /// <summary>
    /// A point taken into a cross section, with its colour and intensity.
    /// </summary>
    public class SectionPoint : Point3D
    {
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public ushort intensity { get; set; }

        public SectionPoint()
        {
        }

        public SectionPoint(double x, double y, double z, byte r, byte g, byte b, ushort intensity) : base(x, y, z)
        {
            R = r;
            G = g;
            B = b;
            this.intensity = intensity;
        }
    }

    /// <summary>
    /// A point placed by the user on a point cloud, with its feature code, colour and drawn
    /// size. ID is its place in the view's list.
    /// </summary>
    public class CodedPoint : Point3D
    {
        public Color Color { get; set; }
        public string Code { get; set; }
        public float Thickness { get; set; }
        public int ID { get; private set; }

        public CodedPoint(double x, double y, double z, byte r, byte g, byte b, string code, float thickness) : base(x, y, z)
        {
            Color = Color.FromArgb(r, g, b);
            Code = code;
            Thickness = thickness;
        }

        public void SetID(int id)
        {
            ID = id;
        }

        public new CodedPoint Copy()
        {
            CodedPoint copy = new CodedPoint(X, Y, Z, Color.R, Color.G, Color.B, Code, Thickness);
            copy.ID = ID;
            return copy;
        }
    }
}
