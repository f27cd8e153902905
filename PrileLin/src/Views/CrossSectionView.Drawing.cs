/*
 * Rebuilds and recolors the OpenGL-style vertex and color buffers of the cross-section scene, and
 * keeps the section list and navigation buttons in step. DrawSection is the full path: it waits
 * for the render worker, unloads every buffer dictionary, reinitializes the scene, then refills
 * buffers from the section's points, design and rail lines, best-fit circle, clearance polygons
 * and closest point. UpdateSectionPointColor and UpdateSectionClosestPointColor only rewrite
 * colors in buffers DrawSection already loaded under the keys "c" and "cPoint", so DrawSection
 * must run first. The remove and add methods change CrossSectionList and
 * SectionScene.CurrentSection and then redraw or refresh the mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Services;
using BELMETO.Maths;
using BELMETO.Models;
using BELMETO.Services;
using Action = PrileLin.Services.Action;
using Trig = BELMETO.Maths.Trig;

namespace PrileLin.Views
{
	public partial class CrossSectionView : View, ISetup
	{
		#region Public Methods

		/// <summary>
		/// Clears and rebuilds every buffer of the section scene for the given section, refreshes
		/// the data and results grids and the chainage combo, and renders. Points are shifted by
		/// the section bounds' center, so buffers hold coordinates relative to that center. Returns
		/// early after clearing if the section has no calculation points or the parent view is not
		/// a point cloud view.
		/// </summary>
		public void DrawSection(CrossSection section)
		{
			// loop until the render worker is done, then everything is cool
			while (WorkerPool.RenderWorker.IsBusy)
			{
				Application.DoEvents();
			}

			// Remove all the section buffers
			while (SectionScene.PointBuffers.Keys.Count > 0)
			{
				// Each loop unloads the first remaining key until the dictionary is empty, so it
				// ends only because the unload call removes that key; the same pattern is repeated
				// for every buffer dictionary the scene owns.
				Program.MainForm.UnloadBufferFromDictionary(SectionScene, SectionScene.PointBuffers, SectionScene.PointBuffers.Keys.First());
			}
			while (SectionScene.LineToolBuffers.Keys.Count > 0)
			{
				Program.MainForm.UnloadBufferFromDictionary(SectionScene, SectionScene.LineToolBuffers, SectionScene.LineToolBuffers.Keys.First());
			}
			while (SectionScene.UnderBreakLines.Keys.Count > 0)
			{
				Program.MainForm.UnloadBufferFromDictionary(SectionScene, SectionScene.UnderBreakLines, SectionScene.UnderBreakLines.Keys.First());
			}
			while (SectionScene.UnderBreakShading.Keys.Count > 0)
			{
				Program.MainForm.UnloadBufferFromDictionary(SectionScene, SectionScene.UnderBreakShading, SectionScene.UnderBreakShading.Keys.First());
			}
			while (SectionScene.OverBreakLines.Keys.Count > 0)
			{
				Program.MainForm.UnloadBufferFromDictionary(SectionScene, SectionScene.OverBreakLines, SectionScene.OverBreakLines.Keys.First());
			}
			while (SectionScene.OverBreakShading.Keys.Count > 0)
			{
				Program.MainForm.UnloadBufferFromDictionary(SectionScene, SectionScene.OverBreakShading, SectionScene.OverBreakShading.Keys.First());
			}
			while (SectionScene.OneTimeBuffers.Keys.Count > 0)
			{
				Program.MainForm.UnloadBufferFromDictionary(SectionScene, SectionScene.OneTimeBuffers, SectionScene.OneTimeBuffers.Keys.First());
			}
			
			// Clears the point buffer dictionary again after the unload loop, leaving it empty
			// before new buffers are added.
			SectionScene.PointBuffers.Clear();

			// Update Section and Chainages
			SectionScene.Initialize(section.SectionBounds, true, false);
			// The scene is initialized to the section bounds here and again just before rendering,
			// after all buffers are loaded.
			SectionScene.UpdateDisplayData(section);

			UpdateDataGrid(section);
			UpdateResultsGrid(section);

			// Update Combobox
			comboChainage.SelectedIndexChanged -= comboChainage_SelectedIndexChanged;
			// The selection-changed handler is detached around SetupMode so combo changes made
			// there do not fire the handler while this draw is still in progress.
			SetupMode();
			comboChainage.SelectedIndexChanged += comboChainage_SelectedIndexChanged;
			
			//Update section color
			(SectionScene.ParentView as ICrossSection)?.UpdateSectionBoundsColor(section);

			// If we have no points to render
			if (section.CalculationPoints.Count <= 0)
			{
				// With no calculation points the info table is hidden and the scene renders with
				// all buffers already cleared, so the view shows an empty section.
				tableSectionInfo.Visible = false;
				SectionScene.DoRender();
				return;
			}

			// The bounds' center is subtracted from every X and Y below; for example, a center X
			// of 12.5 turns a point at X 13.0 into 0.5.
			double offX = section.SectionBounds.Center.X;
			double offY = section.SectionBounds.Center.Y;

			// Three floats per point: with 1000 points the vertex and color arrays each hold 3000
			// entries.
			int capacity = section.CalculationPoints.Count * 3;
			float[] vertices = new float[0];
			float[] colors = new float[0];

			int currentObject = 0;

			// Multiplying a 0–255 channel by this maps it to 0–1; 255 becomes 1.0 and 128 about
			// 0.502.
			const float dc = 1.0f / 255.0f;						// divisor color

			float col1 = 0.0f;
			float col2 = 0.0f;
			float col3 = 0.0f;

			// Source Z range used only by the height-map coloring below.
			double minZ = section.SourceMinZ;
			double maxZ = section.SourceMaxZ;

			// locals for height maps
			int r = 0, g = 0, b = 0;

			// Drawing needs the parent's octree for intensity coloring, so without a point cloud
			// view nothing is loaded and no render is triggered, although the buffers above were
			// already cleared.
			if (!(SectionScene.ParentView is IPointCloudView))
			{
				return;
			}
			var pointCloudView = SectionScene.ParentView as IPointCloudView;

			//the clearance tunnel colors should only show up if the tunnel is actually enabled
			ColorType colorType;
			// Clearance coloring needs design offsets; with none, the section falls back to plain
			// RGB.
			if (section.SectionColor == ColorType.Clearance && section.DesignOffsets.Count <= 0)
			{
				colorType = ColorType.RGB;
			}
			else
			{
				colorType = section.SectionColor;
			}

			// When point coloring is off, every point gets the single configured section point
			// color in the else branch.
			if (ApplicationSettings.Section.UsePointColor)
			{
				switch (colorType)
				{
					case ColorType.RGB:
					default:
					{
						// Default and RGB: each point's own color; any unlisted color type also
						// lands here.
						vertices = new float[capacity];
						colors = new float[capacity];

						for (int i = 0; i < section.CalculationPoints.Count; i++)
						{
							var p = section.CalculationPoints[i];

							vertices[currentObject] = (float)(p.X - offX);
							vertices[currentObject + 1] = (float)(p.Y - offY);
							vertices[currentObject + 2] = (float)p.Z;

							colors[currentObject] = p.R * dc;
							colors[currentObject + 1] = p.G * dc;
							colors[currentObject + 2] = p.B * dc;
							currentObject += 3;
						}
						break;
					}
					case ColorType.HeightMap:
					{
						vertices = new float[capacity];
						colors = new float[capacity];

						for (int i = 0; i < section.CalculationPoints.Count; i++)
						{
							var p = section.CalculationPoints[i];
							// The height map is taken from the point's section Y against the
							// source Z range, matching how the closest point below places its Z on
							// the section's Y axis.
							Conversions.GetHeightMapFromPoint(minZ, maxZ, p.Y, ref r, ref g, ref b);

							vertices[currentObject] = (float)(p.X - offX);
							vertices[currentObject + 1] = (float)(p.Y - offY);
							vertices[currentObject + 2] = (float)p.Z;

							colors[currentObject] = r * dc;
							colors[currentObject + 1] = g * dc;
							colors[currentObject + 2] = b * dc;
							currentObject += 3;
						}
						break;
					}
					case ColorType.GrayScale:
					{
						vertices = new float[capacity];
						colors = new float[capacity];

						for (int i = 0; i < section.CalculationPoints.Count; i++)
						{
							var p = section.CalculationPoints[i];

							// One gray value is computed from the point's RGB and written to all
							// three channels.
							float grayv = Conversions.GetGrayScaleFromColor(p.R, p.G, p.B) * dc;

							vertices[currentObject] = (float)(p.X - offX);
							vertices[currentObject + 1] = (float)(p.Y - offY);
							vertices[currentObject + 2] = (float)p.Z;

							colors[currentObject] = grayv;
							colors[currentObject + 1] = grayv;
							colors[currentObject + 2] = grayv;
							currentObject += 3;
						}

						break;
					}
					case ColorType.Intensity:
					{
						ushort intensity = 0;
						// Range, out-of-range mode and the edge colors come from the current
						// octree's intensity converter.
						int intensityMin = pointCloudView.CurrentOctree.IntensityConverter.MinIntensity;
						int intensityMax = pointCloudView.CurrentOctree.IntensityConverter.MaxIntensity;
						int outOfRangeMode = pointCloudView.CurrentOctree.IntensityConverter.OutOfRangeMode;
						// Below-range color is the first entry's first color; above-range color is
						// the last entry's second color.
						System.Drawing.Color colorBelow = pointCloudView.CurrentOctree.IntensityConverter.IntensityColorList.FirstOrDefault().Item1;
						System.Drawing.Color colorAbove = pointCloudView.CurrentOctree.IntensityConverter.IntensityColorList.LastOrDefault().Item2;

						// Lists are used instead of fixed arrays because hidden points add
						// nothing, so the final count is not known in advance.
						List<float> vertList = new List<float>(capacity);
						List<float> colorList = new List<float>(capacity);

						for (int i = 0; i < section.CalculationPoints.Count; i++)
						{
							var p = section.CalculationPoints[i];
							intensity = p.intensity;

							// Out-of-range handling: mode 0 keeps the point's RGB, mode 1 uses the
							// below or above edge color, mode 2 and any other value drop the point
							// entirely.
							if (intensity < intensityMin || intensity > intensityMax)
							{
								if (outOfRangeMode == 0)
								{//raw
									vertList.Add((float)(p.X - offX));
									vertList.Add((float)(p.Y - offY));
									vertList.Add((float)p.Z);

									colorList.Add(p.R * dc);
									colorList.Add(p.G * dc);
									colorList.Add(p.B * dc);
								}
								else if (outOfRangeMode == 1)
								{//clamped
									vertList.Add((float)(p.X - offX));
									vertList.Add((float)(p.Y - offY));
									vertList.Add((float)p.Z);

									if (intensity < intensityMin)
									{
										colorList.Add(colorBelow.R * dc);
										colorList.Add(colorBelow.G * dc);
										colorList.Add(colorBelow.B * dc);
									}
									else if( intensity > intensityMax)
									{
										colorList.Add(colorAbove.R * dc);
										colorList.Add(colorAbove.G * dc);
										colorList.Add(colorAbove.B * dc);
									}
								}
								else if (outOfRangeMode == 2)
								{//hidden
								}
							}
							else
							{
								// In-range intensities are mapped through the converter into r, g,
								// b before scaling.
								pointCloudView.CurrentOctree.IntensityConverter.GetIntensityColor(intensity, ref r, ref g, ref b);

								vertList.Add((float)(p.X - offX));
								vertList.Add((float)(p.Y - offY));
								vertList.Add((float)p.Z);

								colorList.Add(r * dc);
								colorList.Add(g * dc);
								colorList.Add(b * dc);
							}
						}

						// The vertex and color arrays may be shorter than capacity here when
						// points were hidden.
						vertices = vertList.ToArray();
						colors = colorList.ToArray();

						vertList.Clear();
						colorList.Clear();
						break;
					}
					case ColorType.Clearance:
					{
						// Underbreak and overbreak colors come from the tunnel settings, the same
						// ones used for the clearance polygons.
						System.Drawing.Color uc = ApplicationSettings.Tunnel.UnderbreakShadingColor;
						System.Drawing.Color oc = ApplicationSettings.Tunnel.OverbreakShadingColor;

						vertices = new float[capacity];
						colors = new float[capacity];

						for (int i = 0; i < section.CalculationPoints.Count; i++)
						{
							var p = section.CalculationPoints[i];

							vertices[currentObject] = (float)(p.X - offX);
							vertices[currentObject + 1] = (float)(p.Y - offY);
							vertices[currentObject + 2] = (float)p.Z;

							//we need to check the dictionary of designs, that contains the offset, for the matching design
							if (i < section.DesignOffsets.Count)
							{
								//this is a vertex of the tunnel, we need to see if it is a underbreak (negative), or overbreak (positive)
								if (section.DesignOffsets[i] < 0)
								{
									// Design offsets are matched to points by index; a negative
									// offset gets the underbreak color and zero or positive gets
									// the overbreak color, while points past the end of
									// DesignOffsets keep their RGB.
									colors[currentObject] = uc.R * dc;
									colors[currentObject + 1] = uc.G * dc;
									colors[currentObject + 2] = uc.B * dc;
									currentObject += 3;
								}
								else
								{
									colors[currentObject] = oc.R * dc;
									colors[currentObject + 1] = oc.G * dc;
									colors[currentObject + 2] = oc.B * dc;
									currentObject += 3;
								}
							}
							else
							{
								//we dont know where this point is, so do not use the tunnel colorings
								colors[currentObject] = p.R * dc;
								colors[currentObject + 1] = p.G * dc;
								colors[currentObject + 2] = p.B * dc;
								currentObject += 3;
							}
						}
						break;
					}
				}
			}
			else
			{
				// Fixed-color path: the configured section point color is scaled once and written
				// for every point.
				vertices = new float[capacity];
				colors = new float[capacity];

				float colR = ApplicationSettings.Section.PointColor.R * dc;
				float colG = ApplicationSettings.Section.PointColor.G * dc;
				float colB = ApplicationSettings.Section.PointColor.B * dc;
				for (int i = 0; i < section.CalculationPoints.Count; i++)
				{
					var p = section.CalculationPoints[i];
					vertices[currentObject] = (float)(p.X - offX);
					vertices[currentObject + 1] = (float)(p.Y - offY);
					vertices[currentObject + 2] = (float)p.Z;

					colors[currentObject] = colR;
					colors[currentObject + 1] = colG;
					colors[currentObject + 2] = colB;
					currentObject += 3;
				}
			}

			// All point colorings end up in one buffer under key "c", which
			// UpdateSectionPointColor later updates in place.
			Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.PointBuffers, "c", vertices, colors);

			// DESIGN STUFF

			if (section.DesignShape != null || section.DynamicShape!= null)
			{
				// The info table is shown only when the section has a design or dynamic shape;
				// otherwise it is hidden below.
				tableSectionInfo.Visible = true;

				#region Line Type

				if (section.DesignPoints != null && section.DesignPoints.Count >= 1)
				{
					// Design and dynamic lines are flattened to Z 0; their color arrays are sized
					// to match but not filled, so they stay at zero.
					vertices = new float[section.DesignPoints.Count * 3];
					colors = new float[section.DesignPoints.Count * 3];

					currentObject = 0;
					for (int i = 0; i < section.DesignPoints.Count; i++)
					{
						Point2D p = section.DesignPoints[i];
						vertices[currentObject++] = (float)(p.X - offX);
						vertices[currentObject++] = (float)(p.Y - offY);
						vertices[currentObject++] = 0.0f;
					}

					Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.LineToolBuffers, "design", vertices, colors);
				}

				if (section.FittedDesignPoints != null && section.FittedDesignPoints.Count >= 1)
				{
					vertices = new float[section.FittedDesignPoints.Count * 3];
					colors = new float[section.FittedDesignPoints.Count * 3];

					currentObject = 0;
					for (int i = 0; i < section.FittedDesignPoints.Count; i++)
					{
						Point2D p = section.FittedDesignPoints[i];
						vertices[currentObject++] = (float)(p.X - offX);
						vertices[currentObject++] = (float)(p.Y - offY);
						vertices[currentObject++] = 0.0f;
					}

					Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.LineToolBuffers, "designFit", vertices, colors);
				}
				if (section.DynamicPoints != null && section.DynamicPoints.Count >= 1)
				{
					vertices = new float[section.DynamicPoints.Count * 3];
					colors = new float[section.DynamicPoints.Count * 3];

					currentObject = 0;
					for (int i = 0; i < section.DynamicPoints.Count; i++)
					{
						Point2D p = section.DynamicPoints[i];
						vertices[currentObject++] = (float)(p.X - offX);
						vertices[currentObject++] = (float)(p.Y - offY);
						vertices[currentObject++] = 0.0f;
					}

					Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.LineToolBuffers, "dynamic", vertices, colors);
				}
				if (section.FittedDynamicPoints != null && section.FittedDynamicPoints.Count >= 1)
				{
					vertices = new float[section.FittedDynamicPoints.Count * 3];
					colors = new float[section.FittedDynamicPoints.Count * 3];

					currentObject = 0;
					for (int i = 0; i < section.FittedDynamicPoints.Count; i++)
					{
						Point2D p = section.FittedDynamicPoints[i];
						vertices[currentObject++] = (float)(p.X - offX);
						vertices[currentObject++] = (float)(p.Y - offY);
						vertices[currentObject++] = 0.0f;
					}

					Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.LineToolBuffers, "dynamicFit", vertices, colors);
				}
				#endregion

				#region Rail Type

				// Rails are drawn only when both sides exist and have the same point count;
				// otherwise neither rail is loaded.
				if (section.LeftRail?.Count >= 1)
				{
					if (section.RightRail?.Count >= 1 && section.LeftRail.Count == section.RightRail.Count)
					{
						vertices = new float[section.LeftRail.Count * 3];
						colors = new float[section.LeftRail.Count * 3];
						currentObject = 0;

						for (var i = 0; i < section.LeftRail.Count; i++)
						{
							Point2D p = section.LeftRail[i];
							vertices[currentObject++] = (float)(p.X - offX);
							vertices[currentObject++] = (float)(p.Y - offY);
							vertices[currentObject++] = 0.0f;
						}

						Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.LineToolBuffers, "LRail", vertices, colors );

						// The color array sized for the left rail is reused for the right, which
						// is valid only because the counts are equal.
						vertices = new float[section.RightRail.Count * 3];
						currentObject = 0;

						for (int i = 0; i < section.RightRail.Count; i++)
						{
							Point2D p = section.RightRail[i];
							vertices[currentObject++] = (float)(p.X - offX);
							vertices[currentObject++] = (float)(p.Y - offY);
							vertices[currentObject++] = 0.0f;
						}

						Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.LineToolBuffers, "RRail", vertices, colors);
					}

				}
				// Fitted rails follow the same rule, loaded as "LRailFit" and "RRailFit".
				if (section.FittedLeftRail?.Count >= 1 && section.FittedRightRail.Count >= 1 && section.FittedLeftRail.Count == section.FittedRightRail.Count)
				{
					vertices = new float[section.FittedLeftRail.Count * 3];
					colors = new float[section.FittedLeftRail.Count * 3];
					currentObject = 0;

					for (int i = 0; i < section.FittedLeftRail.Count; i++)
					{
						Point2D p = section.FittedLeftRail[i];
						vertices[currentObject++] = (float)(p.X - offX);
						vertices[currentObject++] = (float)(p.Y - offY);
						vertices[currentObject++] = 0.0f;
					}

					Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.LineToolBuffers, "LRailFit", vertices, colors);

					vertices = new float[section.FittedRightRail.Count * 3];
					currentObject = 0;

					for (int i = 0; i < section.FittedRightRail.Count; i++)
					{
						Point2D p = section.FittedRightRail[i];
						vertices[currentObject++] = (float)(p.X - offX);
						vertices[currentObject++] = (float)(p.Y - offY);
						vertices[currentObject++] = 0.0f;
					}

					Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.LineToolBuffers, "RRailFit", vertices, colors);
				}



				#endregion

				#region Circle Type

				// The best-fit circle is loaded as a line buffer under "BestFit" when it has at
				// least one point.
				if (section.BestFitCircle != null && section.BestFitCircle.Count >= 1)
				{
					vertices = new float[section.BestFitCircle.Count * 3];
					colors = new float[section.BestFitCircle.Count * 3];

					currentObject = 0;
					for (int i = 0; i < section.BestFitCircle.Count; i++)
					{
						Point2D p = section.BestFitCircle[i];
						vertices[currentObject++] = (float)(p.X - offX);
						vertices[currentObject++] = (float)(p.Y - offY);
						vertices[currentObject++] = 0.0f;
					}

					Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.LineToolBuffers, "BestFit", vertices, colors);
				}

				#endregion

				#region Clearance Type

				if (section.Clearances != null && section.Clearances.Count >= 1)
				{
					// Shading basis points are computed once from the section's max bounds for
					// each break type and reused for every polygon.
					List<Point2D> shadingBasisPoints = Shading.CalcShadingPoints(ApplicationSettings.Tunnel.UnderbreakShadingType,
					   section.MaxBounds);

					List<Point2D> overbreakShadingBasisPoints = Shading.CalcShadingPoints(ApplicationSettings.Tunnel.OverbreakShadingType,
					section.MaxBounds);

					foreach (ClearancePolygon polygon in section.Clearances)
					{
						if (polygon.Points.Count > 0)
						{
							// Each non-empty clearance polygon gets an outline buffer and, unless
							// its fill type is NONE, a shading buffer, both in the break's color.
							vertices = new float[polygon.Points.Count * 3];
							colors = new float[polygon.Points.Count * 3];
							currentObject = 0;

							if (polygon.IsOverBreak)	// overbreak
							{
								col1 = ApplicationSettings.Tunnel.OverbreakShadingColor.R * dc;
								col2 = ApplicationSettings.Tunnel.OverbreakShadingColor.G * dc;
								col3 = ApplicationSettings.Tunnel.OverbreakShadingColor.B * dc;
							}
							else      // default (underbreak)
							{
								col1 = ApplicationSettings.Tunnel.UnderbreakShadingColor.R * dc;
								col2 = ApplicationSettings.Tunnel.UnderbreakShadingColor.G * dc;
								col3 = ApplicationSettings.Tunnel.UnderbreakShadingColor.B * dc;
							}

							for (var k = 0; k < polygon.Points.Count; k++)
							{
								Point2D p = polygon.Points[k];
								// Vertex and color entries are written interleaved with one
								// counter; polygons sit at the section bounds' maximum Z rather
								// than at 0 like the design lines.
								vertices[currentObject] = (float)(p.X - offX);
								colors[currentObject++] = col1;
								vertices[currentObject] = (float)(p.Y - offY);
								colors[currentObject++] = col2;
								vertices[currentObject] = (float)(section.SectionBounds.Max.Z);
								colors[currentObject++] = col3;
							}


							if (polygon.IsOverBreak) // overbreak
							{
								// The key is "p" plus the polygon's index in Clearances, so the
								// third polygon is "p2"; overbreak and underbreak go to separate
								// dictionaries.
								Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.OverBreakLines, "p" + section.Clearances.IndexOf(polygon), vertices, colors);
							}
							else  // default (underbreak)
							{
								Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.UnderBreakLines, "p" + section.Clearances.IndexOf(polygon), vertices, colors);
							}

							var ipl = new List<Point2D>();
							if (polygon.IsOverBreak)
							{
								switch (ApplicationSettings.Tunnel.OverbreakShadingType)
								{
									case FillType.NONE:
										// NONE skips only the shading step; the outline buffer for
										// this polygon is already loaded.
										continue;  // none
									case FillType.SOLIDFILL:
										ipl = polygon.CalcSolidFillTriangles();
										break;
									default:
										ipl = polygon.CalcIntersectLines(overbreakShadingBasisPoints);
										break;
								}
							}
							else
							{
								switch (ApplicationSettings.Tunnel.UnderbreakShadingType)
								{
									case FillType.NONE:
										continue;  // none
									case FillType.SOLIDFILL:
										ipl = polygon.CalcSolidFillTriangles();
										break;
									default:
										ipl = polygon.CalcIntersectLines(shadingBasisPoints);
										break;
								}
							}

							// The shading points come from solid-fill triangles or from
							// intersecting the polygon with the basis points, and are colored like
							// the outline.
							vertices = new float[ipl.Count * 3];
							colors = new float[ipl.Count * 3];
							currentObject = 0;

							for (int i = 0; i < ipl.Count; i++)
							{
								Point2D p = ipl[i];
								vertices[currentObject] = (float)(p.X - offX);
								colors[currentObject++] = col1;
								vertices[currentObject] = (float)(p.Y - offY);
								colors[currentObject++] = col2;
								vertices[currentObject] = (float)(section.SectionBounds.Max.Z);
								colors[currentObject++] = col3;
							}
							if (polygon.IsOverBreak) // overbreak	
							{
								Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.OverBreakShading, "p" + section.Clearances.IndexOf(polygon), vertices, colors);
							}
							else  // default (underbreak)	
							{
								Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.UnderBreakShading, "p" + section.Clearances.IndexOf(polygon), vertices, colors);
							}
						}
					}
				}
				#endregion
			}
			else
			{
				tableSectionInfo.Visible = false;
			}

			// The closest point is drawn as a single vertex under "cPoint" in the one-time
			// buffers.
			if (section.ClosestPoint != null)
			{
				vertices = new float[3];
				colors = new float[3];

				double dist = 0.0;
				double offs = 0.0;
				// The point is measured against a line through the section center along the
				// section bearing; the returned distance becomes X, the point's Z becomes Y and
				// the offset becomes depth, with X and Y shifted by the bounds' center.
				Trig.DistanceAndOffsetFromLine(section.SectionCenter.X, section.SectionCenter.Y, section.Bearing,
					section.ClosestPoint.X, section.ClosestPoint.Y, ref dist, ref offs);

				vertices[0] = (float)(dist - offX);
				vertices[1] = (float)(section.ClosestPoint.Z - offY);
				vertices[2] = (float)offs;

				if (ApplicationSettings.Section.UseClosestPointColor)
				{
					colors[0] = section.ClosestPoint.R * dc;
					colors[1] = section.ClosestPoint.G * dc;
					colors[2] = section.ClosestPoint.B * dc;
				}
				else
				{
					colors[0] = ApplicationSettings.Section.ClosestPointColor.R * dc;
					colors[1] = ApplicationSettings.Section.ClosestPointColor.G * dc;
					colors[2] = ApplicationSettings.Section.ClosestPointColor.B * dc;
				}

				// UpdateSectionClosestPointColor later rewrites only this buffer's color.
				Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.OneTimeBuffers, "cPoint", vertices, colors);
			}

			// Reinitialized after loading so the scene matches the section bounds before the scale
			// is redrawn and the frame rendered.
			SectionScene.Initialize(section.SectionBounds, true, false);
			RedrawScale();
			SectionScene.DoRender();
		}

		/// <summary>
		/// Recomputes point colors for the current section using the same color rules as
		/// DrawSection and pushes them into the existing "c" buffer, without rebuilding the other
		/// buffers.
		/// </summary>
		public void UpdateSectionPointColor()
		{
			CrossSection section = SectionScene.CurrentSection;

			// Nothing to recolor without a current section or with no points.
			if (section == null || section.CalculationPoints.Count <= 0)
			{
				return;
			}

			int currentObject = 0;

			double offx = section.SectionBounds.Center.X;
			double offy = section.SectionBounds.Center.Y;
			float[] colors = new float[0];

			const float dc = 1.0f / 255.0f;						// divisor color

			int capacity = section.CalculationPoints.Count * 3;

			double minZ = section.SourceMinZ;
			double maxZ = section.SourceMaxZ;

			// locals for clamping colors
			int r = 0, g = 0, b = 0;

			// Same point-cloud-view requirement as DrawSection, needed for the intensity
			// converter.
			if (!(SectionScene.ParentView is IPointCloudView))
			{
				return;
			}
			var pointCloudView = SectionScene.ParentView as IPointCloudView;

			//the clearance tunnel colors should only show up if the tunnel is actually enabled
			ColorType colorType;
			// Same fallback as DrawSection: clearance coloring without design offsets becomes RGB.
			if (section.SectionColor == ColorType.Clearance && section.DesignOffsets.Count <= 0)
			{
				colorType = ColorType.RGB;
			}
			else
			{
				colorType = section.SectionColor;
			}

			if (ApplicationSettings.Section.UsePointColor)
			{
				switch (colorType)
				{
					case ColorType.RGB:
					default:
					{
						// Colors are written in the same point order as DrawSection built the
						// vertices, so entry i still matches point i.
						colors = new float[capacity];

						for (int i = 0; i < section.CalculationPoints.Count; i++)
						{
							SectionPoint p = section.CalculationPoints[i];
							colors[currentObject] = p.R * dc;
							colors[currentObject + 1] = p.G * dc;
							colors[currentObject + 2] = p.B * dc;
							currentObject += 3;
						}
						break;
					}
					case ColorType.HeightMap:
					{
						colors = new float[capacity];

						for (int i = 0; i < section.CalculationPoints.Count; i++)
						{
							SectionPoint p = section.CalculationPoints[i];

							Conversions.GetHeightMapFromPoint(minZ, maxZ, p.Y, ref r, ref g, ref b);

							colors[currentObject] = r * dc;
							colors[currentObject + 1] = g * dc;
							colors[currentObject + 2] = b * dc;
							currentObject += 3;
						}
						break;
					}
					case ColorType.GrayScale:
					{
						colors = new float[capacity];
						for (int i = 0; i < section.CalculationPoints.Count; i++)
						{
							SectionPoint p = section.CalculationPoints[i];
							float rc = Conversions.GetGrayScaleFromColor(p.R, p.G, p.B) * dc;
							colors[currentObject] = rc;
							colors[currentObject + 1] = rc;
							colors[currentObject + 2] = rc;
							currentObject += 3;
						}

						break;
					}
					case ColorType.Intensity:
					{
						ushort intensity = 0;
						int intensityMin = pointCloudView.CurrentOctree.IntensityConverter.MinIntensity;
						int intensityMax = pointCloudView.CurrentOctree.IntensityConverter.MaxIntensity;
						int outOfRangeMode = pointCloudView.CurrentOctree.IntensityConverter.OutOfRangeMode;
						System.Drawing.Color colorBelow = pointCloudView.CurrentOctree.IntensityConverter.IntensityColorList.FirstOrDefault().Item1;
						System.Drawing.Color colorAbove = pointCloudView.CurrentOctree.IntensityConverter.IntensityColorList.LastOrDefault().Item2;

						// Intensity coloring can hide points, changing the vertex count, so this
						// case rebuilds both vertices and colors and reloads the "c" buffer
						// instead of updating colors in place.
						List<float> vertList = new List<float>(capacity);
						List<float> colorList = new List<float>(capacity);

						for (int i = 0; i < section.CalculationPoints.Count; i++)
						{
							var p = section.CalculationPoints[i];
							intensity = p.intensity;

							if (intensity < intensityMin || intensity > intensityMax)
							{
								if (outOfRangeMode == 0)
								{//raw
									vertList.Add((float)(p.X - offx));
									vertList.Add((float)(p.Y - offy));
									vertList.Add((float)p.Z);

									colorList.Add(p.R * dc);
									colorList.Add(p.G * dc);
									colorList.Add(p.B * dc);
								}
								else if (outOfRangeMode == 1)
								{//clamped
									vertList.Add((float)(p.X - offx));
									vertList.Add((float)(p.Y - offy));
									vertList.Add((float)p.Z);

									if (intensity < intensityMin)
									{
										colorList.Add(colorBelow.R * dc);
										colorList.Add(colorBelow.G * dc);
										colorList.Add(colorBelow.B * dc);
									}
									else if (intensity > intensityMax)
									{
										colorList.Add(colorAbove.R * dc);
										colorList.Add(colorAbove.G * dc);
										colorList.Add(colorAbove.B * dc);
									}
								}
								else if (outOfRangeMode == 2)
								{//hidden
								}
							}
							else
							{
								pointCloudView.CurrentOctree.IntensityConverter.GetIntensityColor(intensity, ref r, ref g, ref b);

								vertList.Add((float)(p.X - offx));
								vertList.Add((float)(p.Y - offy));
								vertList.Add((float)p.Z);

								colorList.Add(r * dc);
								colorList.Add(g * dc);
								colorList.Add(b * dc);
							}
						}

						Program.MainForm.LoadBufferToDictionary(SectionScene, SectionScene.PointBuffers, "c", vertList.ToArray(), colorList.ToArray());

						SectionScene.DoRender();

						// Returns here because the buffer was fully reloaded; the color-only
						// update below must not run for this case.
						return;
					}
					case ColorType.Clearance:
					{
						// Clearance recoloring mirrors DrawSection: design offsets by index decide
						// underbreak or overbreak, other points keep their RGB.
						System.Drawing.Color uc = ApplicationSettings.Tunnel.UnderbreakShadingColor;
						System.Drawing.Color oc = ApplicationSettings.Tunnel.OverbreakShadingColor;

						colors = new float[capacity];

						for (int i = 0; i < section.CalculationPoints.Count; i++)
						{
							var p = section.CalculationPoints[i];
							//we need to check the dictionary of designs, that contains the offset, for the matching design
							if (i < section.DesignOffsets.Count)
							{
								//this is a vertex of the tunnel, we need to see if it is a underbreak (negative), or overbreak (positive)
								if (section.DesignOffsets[i] < 0)
								{
									colors[currentObject] = uc.R * dc;
									colors[currentObject + 1] = uc.G * dc;
									colors[currentObject + 2] = uc.B * dc;
									currentObject += 3;
								}
								else
								{
									colors[currentObject] = oc.R * dc;
									colors[currentObject + 1] = oc.G * dc;
									colors[currentObject + 2] = oc.B * dc;
									currentObject += 3;
								}
							}
							else
							{
								//we dont know where this point is, so do not use the tunnel colorings
								colors[currentObject] = p.R * dc;
								colors[currentObject + 1] = p.G * dc;
								colors[currentObject + 2] = p.B * dc;
								currentObject += 3;
							}
						}
						break;
					}
				}
			}
			else
			{
				// Fixed-color path: every point gets the configured section point color.
				colors = new float[capacity];

				float colR = ApplicationSettings.Section.PointColor.R * dc;
				float colG = ApplicationSettings.Section.PointColor.G * dc;
				float colB = ApplicationSettings.Section.PointColor.B * dc;

				for (int i = 0; i < section.CalculationPoints.Count; i++)
				{
					colors[currentObject] = colR;
					colors[currentObject + 1] = colG;
					colors[currentObject + 2] = colB;
					currentObject += 3;
				}
			}

			// Updates only the colors of the "c" buffer; the null vertex argument leaves vertices
			// unchanged, which relies on the count matching what DrawSection loaded.
			Program.MainForm.UpdateBufferInDictionary(SectionScene, SectionScene.PointBuffers,
				"c", null, false, colors, true);

			SectionScene.DoRender();
		}

		/// <summary>
		/// Recolors the single "cPoint" vertex from the closest point's own color or the configured
		/// one, then renders.
		/// </summary>
		public void UpdateSectionClosestPointColor()
		{
			CrossSection section = SectionScene.CurrentSection;

			// A missing closest point, or one at exactly (0, 0, 0), is treated as absent and
			// nothing is recolored.
			if (section.ClosestPoint == null || section.ClosestPoint.X == 0 && section.ClosestPoint.Y == 0 && section.ClosestPoint.Z == 0)
			{
				return;
			}


			double offx = section.SectionBounds.Center.X;
			double offy = section.SectionBounds.Center.Y;

			const float dc = 1f / 255.0f;                       // divisor color

			float[] colors = new float[3];

			if (ApplicationSettings.Section.UseClosestPointColor)
			{
				CloudPoint p = section.ClosestPoint;
				colors[0] = p.R * dc;
				colors[1] = p.G * dc;
				colors[2] = p.B * dc;
			}
			else
			{
				colors[0] = ApplicationSettings.Section.ClosestPointColor.R * dc;
				colors[1] = ApplicationSettings.Section.ClosestPointColor.G * dc;
				colors[2] = ApplicationSettings.Section.ClosestPointColor.B * dc;
			}

			// Only the color of the existing "cPoint" buffer is replaced; its vertex stays as
			// DrawSection placed it.
			Program.MainForm.UpdateBufferInDictionary(SectionScene, SectionScene.OneTimeBuffers, "cPoint", null, false, colors, true);

			SectionScene.DoRender();
		}

		/// <summary>
		/// Clears section bounds in the parent, the section list and the live section, then draws
		/// an empty section, which also unloads every section buffer.
		/// </summary>
		public void RemoveAllSections()
		{
			var crossSection = (SectionScene.ParentView as ICrossSection);
			crossSection?.ClearSectionBounds();
			 SectionScene.ParentView.DoToolBarAction(Action.Redraw);
			CrossSectionList.Clear();
			LiveSection = null;
			// A new empty CrossSection has no calculation points, so DrawSection hides the info
			// table and renders an empty scene.
			SectionScene.CurrentSection = new CrossSection();
			DrawSection(SectionScene.CurrentSection);
			SectionScene.DoRender();

			// With an empty list there is nothing to step to, so both navigation buttons are
			// disabled.
			buttonPrevSection.Enabled = false;
			buttonNextSection.Enabled = false;

			SetupMode();
		}

		/// <summary>
		/// Like RemoveAllSections, but a live section whose Chainage is exactly 1e20 is kept and
		/// becomes the current section.
		/// </summary>
		public void RemoveAllChainageSections()
		{
			var crossSection = (SectionScene.ParentView as ICrossSection);
			crossSection?.ClearSectionBounds();
			SectionScene.ParentView.DoToolBarAction(Action.Redraw);
			CrossSectionList.Clear();

			//if there is a live section, then we want to set the current section to the live section.
			//else set it to blank
			if (LiveSection != null && LiveSection.Chainage != 1e20)
			{
				// A live section with any other Chainage is dropped and replaced by an empty
				// section.
				LiveSection = null;
				SectionScene.CurrentSection = new CrossSection();
			}
			else if (LiveSection != null)
			{
				SectionScene.CurrentSection = LiveSection;
			}
			else
			{
				SectionScene.CurrentSection = new CrossSection();
			}

			// Redraws whichever section was chosen above, then disables navigation because the
			// list is now empty.
			DrawSection(SectionScene.CurrentSection);
			SectionScene.DoRender();

			buttonPrevSection.Enabled = false;
			buttonNextSection.Enabled = false;

			SetupMode();
		}

		/// <summary>
		/// Appends the section and sets the navigation buttons from the current section's position
		/// in the list, then refreshes the mode.
		/// </summary>
		public void AddSection(CrossSection section)
		{
			CrossSectionList.Add(section);

			int currentChainageIndex = CrossSectionList.IndexOf(SectionScene.CurrentSection);

			// With three sections and the current one at index 0, Previous is disabled and Next
			// enabled since 3 > 1; if the current section is not in the list, IndexOf gives -1, so
			// Previous is off and Next is on whenever the list is non-empty.
			buttonPrevSection.Enabled = currentChainageIndex > 0;
			buttonNextSection.Enabled = CrossSectionList.Count > currentChainageIndex + 1;

			SetupMode();
		}

		#endregion Public Methods
	}

}
