/*
 * Keeps the point cloud view's toolbar in step with three kinds of mode (interface, movement and
 * control), closes or saves the open project, and exports geometry and selected cloud points. A
 * control mode carries lists of banned interface and movement modes. CanActivateMode checks
 * against those lists, and closing the control mode turns those buttons back on.
 * CloseCurrentProject asks about unsaved work first, then closes the modes, scenes and geometry in
 * a fixed order. Export gathers its choices through dialogs and writes on a shared background
 * worker whose handlers detach themselves when it finishes. Backup, restore, update and highlight
 * act on Geometry lists chosen by a type string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Forms;
using PrileLin.Modes;
using BELMETO.Export;
using BELMETO.Models;
using BELMETO.Services;
using static System.Diagnostics.Process;

namespace PrileLin.Views
{
	public partial class PointCloudView : View, ISetup, IKeyboard, IInterfaceMode, IMovementMode, IControlMode, IPointCloudView, ITunnel,
							ICrossSection, IWorkspace, IDatasource, IFileControl
	{
		/// <summary>
		/// Maps each interface mode to its toolbar button and sets Enabled. SelectWithinClosedLine
		/// and DeleteLine have no button here, so for them, and for any mode not listed, the call
		/// does nothing.
		/// </summary>
		public void EnableDisableButton(InterfaceModes mode, bool enabled)
		{
			switch (mode)
			{
				case InterfaceModes.AddLine:
					buttonAddLine.Enabled = enabled;
					break;
				case InterfaceModes.AddPoint:
					buttonAddPoint.Enabled = enabled;
					break;
				case InterfaceModes.DeselectByPolygon:
					buttonDeselectByPolygon.Enabled = enabled;
					break;
				case InterfaceModes.LiveSection:
					buttonLiveSection.Enabled = enabled;
					break;
				case InterfaceModes.PickPoint:
					buttonPickPoint.Enabled = enabled;
					break;
				case InterfaceModes.PointToPoint:
					buttonPointToPoint.Enabled = enabled;
					break;
				case InterfaceModes.SelectByPolygon:
                        buttonSelectByPolygon.Enabled = enabled;
					break;
				case InterfaceModes.DragPoint:
					buttonDragPoint.Enabled = enabled;
					break;
				case InterfaceModes.InsertPointOnLine:
					buttonInsertPointOnLine.Enabled = enabled;
					break;
				case InterfaceModes.DeletePoint:
					buttonDeletePoint.Enabled = enabled;
					break;
				case InterfaceModes.LineToString:
					buttonLineToString.Enabled = enabled;
					break;
				case InterfaceModes.BreakLine:
					buttonBreakLines.Enabled = enabled;
					break;
				case InterfaceModes.DeleteArea:
					buttonDeleteArea.Enabled = enabled;
					break;
				case InterfaceModes.SelectWithinClosedLine:
				case InterfaceModes.DeleteLine:
					break;
			}
		}

		/// <summary>
		/// Closes the active movement mode as if it were in the original scene. With newMovement
		/// true, the button is unchecked but CurrentMovementMode stays assigned and the help text
		/// is left unchanged. With no active mode, nothing happens.
		/// </summary>
		public void UncheckLastMovementMode(bool newMovement = false)
		{
			if (CurrentMovementMode != null)
			{
				CurrentMovementMode.CloseMode(false);
				CloseCurrentMovementMode(SceneType.ORIGINAL, newMovement);
			}
		}

		/// <summary>
		/// For a cross-section scene the section view closes its own mode, and this view's
		/// CurrentMovementMode is not touched. On the other path CurrentMovementMode must be
		/// non-null, because its Mode is read to uncheck the button.
		/// </summary>
		public void CloseCurrentMovementMode(SceneType type, bool newMovement = false)
		{
			if (type == SceneType.CROSSSECTION)
			{
				SectionView?.CloseMovementMode();
			}
			else
			{
				CheckModeButton(CurrentMovementMode.Mode, false);

				// Once the movement mode is gone, the help text falls back to the interface mode.
				// If there is none, a PickPointMode is created on the current scene, so an
				// interface mode is always active after this branch.
				if (!newMovement)
				{
					if (CurrentInterfaceMode != null)
					{
                        Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
                    }
					else
					{
						CurrentInterfaceMode = new PickPointMode(GetCurrentScene());
						Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
					}
					CurrentMovementMode.CloseMode(false);
					CurrentMovementMode = null;
				}
			}
		}

		/// <summary>
		/// Sets Checked on the toggle control inside the movement button, not on the button itself.
		/// Modes without a case are ignored.
		/// </summary>
		public void CheckModeButton(MovementModes mode, bool isChecked)
		{
			switch (mode)
			{
				case MovementModes.Pan:
					buttonPan.BELMETOToggleButtonControl.Checked = isChecked;
					break;
				case MovementModes.Rotate:
					buttonRotate.BELMETOToggleButtonControl.Checked = isChecked;
					break;
				case MovementModes.ZoomRealTime:
					buttonZoomRealTime.BELMETOToggleButtonControl.Checked = isChecked;
					break;
				case MovementModes.ZoomWindow:
					buttonZoomWindow.BELMETOToggleButtonControl.Checked = isChecked;
					break;
			}
		}

		public void EnableDisableButton(MovementModes mode, bool enabled)
		{
			switch (mode)
			{
				case MovementModes.Pan:
					buttonPan.Enabled = enabled;
					break;
				case MovementModes.Rotate:
					buttonRotate.Enabled = enabled;
					break;
				case MovementModes.ZoomRealTime:
					buttonZoomRealTime.Enabled = enabled;
					break;
				case MovementModes.ZoomWindow:
					buttonZoomWindow.Enabled = enabled;
					break;
			}
		}

		/// <summary>
		/// The Mode argument is read while CurrentControlMode is still set. CloseCurrentControlMode
		/// clears the field before it uses that value.
		/// </summary>
		public void UncheckLastControlMode()
		{
			if (CurrentControlMode != null)
			{
				CurrentControlMode.CloseMode(CurrentInterfaceMode, false);
				CloseCurrentControlMode(SceneType.ORIGINAL, CurrentControlMode.Mode);
			}
		}

		/// <summary>
		/// A cross-section scene returns at once and leaves the control mode active. Otherwise
		/// every banned interface and movement button is turned back on. Then the polygon selection
		/// pair is reset for the scene, the field is cleared, and the help text and button are
		/// updated.
		/// </summary>
		public void CloseCurrentControlMode(SceneType type, ControlModes mode)
		{
			if (type == SceneType.CROSSSECTION)
			{
				return;
			}

			// CurrentControlMode must be non-null here. Both its banned lists and its CloseMode
			// are used before the field is cleared.
			CurrentControlMode.CloseMode(CurrentInterfaceMode, false);

			foreach (InterfaceModes banedmode in CurrentControlMode.BannedInterfaceModes)
			{
				EnableDisableButton(banedmode, true);
			}

			foreach (MovementModes banedmode in CurrentControlMode.BannedMovementModes)
			{
				EnableDisableButton(banedmode, true);
			}

			// This runs after the loops so the scene's rule wins over the blanket re-enable.
			// Example: in the ORIGINAL scene with both polygon modes banned, the loops enable
			// both, then DeselectByPolygon is turned off again. Other scene types keep whatever
			// the loops set.
			var scene = GetCurrentScene().Type;
			switch (scene)
			{
				case SceneType.ORIGINAL:
					EnableDisableButton(InterfaceModes.DeselectByPolygon, false);
					EnableDisableButton(InterfaceModes.SelectByPolygon, true);
					break;
				case SceneType.SELECTION:
					EnableDisableButton(InterfaceModes.SelectByPolygon, false);
					EnableDisableButton(InterfaceModes.DeselectByPolygon, true);
					break;
			}

			CurrentControlMode = null;

			// A movement mode's help text takes priority over the interface mode's. If neither
			// mode exists, the previous text stays.
			if (CurrentMovementMode != null)
			{
				Program.MainForm.UpdateHelpText(CurrentMovementMode.HelpText);
			}
			else if (CurrentInterfaceMode != null)
			{
                Program.MainForm.UpdateHelpText(CurrentInterfaceMode.HelpText);
            }

			// The mode comes from the parameter because CurrentControlMode is already null at this
			// point.
			CheckModeButton(mode, false);
		}

		public void CheckModeButton(ControlModes mode, bool isChecked)
		{
			switch (mode)
			{
				case ControlModes.DriveThrough:
					buttonDriveThrough.BELMETOToggleButtonControl.Checked = isChecked;
					break;
				case ControlModes.StreetView:
					buttonStreetView.BELMETOToggleButtonControl.Checked = isChecked;
					break;
			}
		}

		public void EnableDisableButton(ControlModes mode, bool enabled)
		{
			switch (mode)
			{
				case ControlModes.DriveThrough:
					buttonDriveThrough.Enabled = enabled;
					break;
				case ControlModes.StreetView:
					buttonStreetView.Enabled = enabled;
					break;
			}
		}

		/// <summary>
		/// With no control mode active, every interface mode is allowed. Otherwise only modes
		/// missing from the banned list are allowed.
		/// </summary>
		public bool CanActivateMode(InterfaceModes mode)
		{
			if (CurrentControlMode == null)
			{
				return true;
			}

			if (CurrentControlMode.BannedInterfaceModes.Contains(mode))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Works the same way for movement modes, using the control mode's BannedMovementModes.
		/// </summary>
		public bool CanActivateMode(MovementModes mode)
		{
			if (CurrentControlMode == null)
			{
				return true;
			}

			if (CurrentControlMode.BannedMovementModes.Contains(mode))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns false as soon as the user cancels one of the three prompts, and then nothing is
		/// closed. Returns true only after the full teardown. Each prompt appears only when its
		/// saved flag or octree state says there are changes.
		/// </summary>
		public bool CloseCurrentProject()
		{
			if (!SavedUserData)
			{
				// An unsaved flag alone does not prompt. There must also be at least one line,
				// point, zone or filtered selected point.
				if (Geometry.Lines.Count > 0 || Geometry.Points.Count > 0 || Geometry.SelectionZones.Count > 0
					|| Geometry.DeselectionZones.Count > 0 || selectedDataControl.FilteredPoints.Count > 0)
				{
					var result = BELMETOMessageBox.Show(Program.Language["MB_0179"], Program.Language["MB_0180"],
						MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

					switch (result)
					{
						case DialogResult.No:
							break;
						case DialogResult.Yes:
							// The argument passed to SaveUserData is true when no user data file
							// is set yet.
							SaveUserData(ApplicationSettings.Window.UserDataFile == "");
							SavedUserData = true;
							break;
						case DialogResult.Cancel:
							return false;
					}
				}
			}

			if (!SavedChainages)
			{
				// When SectionView is null, the lifted comparison null > 0 is false, so no
				// chainage prompt appears.
				if (SectionView?.CrossSectionList.Count > 0)
				{
					var result = BELMETOMessageBox.Show(string.Format(Program.Language["MB_0187"], Program.Language["CO_CHAINAGES"]),
						string.Format(Program.Language["MB_0188"], Program.Language["CO_CHAINAGES"]), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

					switch (result)
					{
						case DialogResult.No:
							break;
						case DialogResult.Yes:
							SectionView?.SaveChainages();
							SavedChainages = true;
							break;
						case DialogResult.Cancel:
							return false;
					}
				}
			}

			// Yes writes the octree with its deletions. No discards the temporary state of each
			// modified node and empties the list. Cancel keeps the project open.
			if (CurrentOctree?.PointsDeleted == true)
			{
				var result = BELMETOMessageBox.Show(Program.Language["MB_0218"], Program.Language["MB_0219"],
						  MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

				switch (result)
				{
					case DialogResult.Yes:
						CurrentOctree.SaveFile();  // Save Actual
						break;
					case DialogResult.No:
						foreach (var node in CurrentOctree.ModifiedNodes)
						{
							node.CloseTemporaryNode(false); // Close Temps
						}
						CurrentOctree.ModifiedNodes = new List<OctreeNode>();
						break;
					case DialogResult.Cancel:
						return false;
				}
			}

			// The backup timer is disposed before the backup file is deleted and the paths are
			// cleared.
			backupTimer?.Dispose();

			// The autosave backup of this project goes with it.
			if (File.Exists(ApplicationSettings.Window.BackupPath))
			{
				File.Delete(ApplicationSettings.Window.BackupPath);
			}
			ApplicationSettings.Window.CloudPath = null;
			ApplicationSettings.Window.UserDataFile = "";
			// The octree is held in a local so the field is already null when the file controller
			// removes it.
			var file = CurrentOctree;
			CurrentOctree = null;

			Program.FileController.RemoveFile(file);

			// Modes close in this order: movement, control, interface. Closing the control mode
			// turns its banned buttons back on before the interface mode closes.
			if (CurrentMovementMode != null)
			{
				CloseCurrentMovementMode(SceneType.ORIGINAL);
			}

			if (CurrentControlMode != null)
			{
				CloseCurrentControlMode(SceneType.ORIGINAL, CurrentControlMode.Mode);
			}

			if (CurrentInterfaceMode != null)
			{
				CloseCurrentInterfaceMode(SceneType.ORIGINAL, CurrentInterfaceMode.Mode);
			}

			// The original scene's mouse handlers go too: the next project attaches them again.
			SetDownOriginalDataScene();
			// Both point scenes are closed and the cross-section scene is cleared. The property
			// grid then lets go of its object before the geometry is cleared.
			originalDataControl.CloseScene();
			selectedDataControl.CloseScene();
			ClearSection(crossSectionDataControl);

			propertyMainScene.SelectedObject = null;

			Geometry.Clear();
			GC.Collect();
			
			// Both flags are set back to true so the next project starts as saved, and a repeat
			// close does not prompt again.
			SavedChainages = true;
			SavedUserData = true;

			return true;
		}

		/// <summary>
		/// Writes the octree only when the user answers Yes. No and Cancel both return without
		/// saving.
		/// </summary>
		public void SaveCurrentProject()
		{
			var result = BELMETOMessageBox.Show(Program.Language["MB_0220"], Program.Language["MB_0219"],
						 MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

			if (result != DialogResult.Yes)
			{
				return;
			}
			
			CurrentOctree?.SaveFile();
		}

		/// <summary>
		/// Runs a series of guards: licence, something to export, export dialog, file dialog, known
		/// format and an idle worker. Any failed guard returns before work starts. The writing
		/// itself then runs on WorkerPool.ExportWorker, away from the UI thread.
		/// </summary>
		public void Export(OutPutFormat format)
		{
			// Either the point cloud or the DTM licence is enough to export.
			if (!Program.GetPointCloud() && !Program.GetDTM())
			{
				BELMETOMessageBox.Show(Program.Language.PrileLinLicence, Program.Language.InvalidLicence, MessageBoxButtons.OK,
					MessageBoxIcon.Information);

				return;
			}

			// Example: with no lines, zones or points but 10 selected points, the check passes.
			// The error appears only when the selected points are also null or empty.
			if (Geometry.Lines.Count <= 0 && Geometry.SelectionZones.Count <= 0 && Geometry.Points.Count <= 0)
			{
				if (selectedDataControl.SelectedPoints == null || selectedDataControl.SelectedPoints.Count <= 0)
				{
					BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
			}

			ExportMenu exportWindow = new ExportMenu();
			exportWindow.ShowDialog();

			if (exportWindow.Cancelled)
			{
				return;
			}

			// An export with none of the three kinds ticked is refused with the same message used
			// for empty data.
			if (!exportWindow.ExportLines && !exportWindow.ExportSelected && !exportWindow.ExportPoints)
			{
				BELMETOMessageBox.Show(Program.Language["MB_0048"], Program.Language.Error);
				return;
			}

			var SaveFileDialog = new SaveFileDialog() {
				Filter = OctreeInterop.GetOutputFilter(format),
				Title = Program.Language["MB_0049"]
			};

			if (ApplicationSettings.Window.ExportPath != null)
			{
				SaveFileDialog.InitialDirectory = ApplicationSettings.Window.ExportPath;
			}
			else if (ApplicationSettings.Window.ProjectPath != null)
			{
				SaveFileDialog.InitialDirectory = ApplicationSettings.Window.ProjectPath;
			}

			if (SaveFileDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			// The directory and base name without the extension, for example out\cloud.bin gives
			// out\cloud. The companion .tri and .prs names are built from it.
			var fileName = Path.GetDirectoryName(SaveFileDialog.FileName) + "\\" + Path.GetFileNameWithoutExtension(SaveFileDialog.FileName);
			
			// Old companion files are removed before writing. The .prs file is created again only
			// if a features path is set when the export finishes.
			if (File.Exists(fileName + ".tri"))
			{
				File.Delete(fileName + ".tri");
			}

			if (File.Exists(fileName + ".prs"))
			{
				File.Delete(fileName + ".prs");
			}

			PointWriter writer = null;

			switch (format)
			{
				case OutPutFormat.BINARY:
					writer = new BinPointWriter(SaveFileDialog.FileName);
					break;
				case OutPutFormat.GPF:
					writer = new GpfPointWriter(SaveFileDialog.FileName);
					break;
				// XYZ creates no writer, so it reaches the error below, just like any format not
				// listed.
				case OutPutFormat.XYZ:
					break;
			}

			if (writer == null)
			{
				BELMETOMessageBox.Show(Program.Language["MB_0050"], Program.Language.Error);
				return;
			}

			// The export worker is shared. While it is busy, a second export is refused rather
			// than queued.
			if (WorkerPool.ExportWorker.IsBusy)
			{
				BELMETOMessageBox.Show(Program.Language["MB_0051"], Program.Language.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// The handler is stored on WorkerPool so the completion handler can remove this same
			// delegate. It runs on the worker thread and uses the writer and dialog choices
			// captured here.
			WorkerPool.ExportWorkerDoWork = (sender, args) =>
			{
				if (exportWindow.ExportLines && Geometry.Lines.Count >= 1)
				{
					ExportLines(writer);
				}
				
				if (exportWindow.ExportSelected && Geometry.SelectionZones.Count >= 1)
				{
					// All three selection writes use one colour type, taken from the SELECTION
					// scene settings.
					ColorType color = ApplicationSettings.PointCloud.GetColorType(SceneType.SELECTION);		

					List<ZonePolygon> polyPoints = new List<ZonePolygon>();

					// Filtered zones are left out of the octree pass.
					foreach (var zone in Geometry.SelectionZones)
					{
						if (!zone.Filtered)
						{
							polyPoints.Add(zone);
						}
					}

					if (polyPoints.Count > 0)
					{
						List<OctreeNode> nodes = new List<OctreeNode>();
						// Nodes are collected from the root within the selected scene's
						// ModelBounds. Each node is queried with the unfiltered zones and the
						// deselection zones, and empty results are skipped.
						FindExportNodes(selectedDataControl.ModelBounds, CurrentOctree.Root, ref nodes);

						foreach (var node in nodes)
						{
							var nodePoints = node.GetSelectedPoints(polyPoints, Geometry.DeselectionZones);

							if (nodePoints.Count > 0)
							{
								writer.WriteAllPoints(nodePoints, selectedDataControl.ModelBounds, color, ApplicationSettings.PointCloud.IntensityConverter);
							}
						}
					}

					var selectedFilteredPoints = selectedDataControl.GetActiveFilteredPoints();
					if (selectedFilteredPoints.Count > 0)
					{
						writer.WriteAllPoints(selectedFilteredPoints, selectedDataControl.ModelBounds, color, ApplicationSettings.PointCloud.IntensityConverter);
					}

					var selectedSelectedPoints = selectedDataControl.GetActiveSelectedPoints();
					if (selectedSelectedPoints.Count != 0)
					{
						writer.WriteAllPoints(selectedSelectedPoints, selectedDataControl.ModelBounds, color, ApplicationSettings.PointCloud.IntensityConverter);
					}
				}

				if (exportWindow.ExportPoints && Geometry.Points.Count >= 1)
				{
					// Coded points use the overload without bounds, colour or intensity converter.
					writer.WriteAllPoints(Geometry.Points);
				}
			};

			// Both handlers are removed first so handlers do not pile up on the shared worker
			// across exports. The writer is closed whether the run was cancelled or the form was
			// closed.
			WorkerPool.ExportWorkerCompleted = (sender, args) =>
			{
				WorkerPool.ExportWorker.DoWork -= WorkerPool.ExportWorkerDoWork;
				WorkerPool.ExportWorker.RunWorkerCompleted -= WorkerPool.ExportWorkerCompleted;

				writer.CloseWriter();
				writer = null;

				// The UI work after the write happens under CloseLock and is skipped if the main
				// form has closed or the work was cancelled.
				lock (Program.MainForm.CloseLock)
				{
					if (Program.MainForm.IsClosed || args.Cancelled)
					{
						return;
					}

					if (ApplicationSettings.Window.FeaturesPath != null)
					{
						// Writes a presentation file next to the export that points at the current
						// features file.
						File.WriteAllText(fileName + ".prs", ";Presentation File - FORMAT V1.0\r\n\r\n[Features]\r\nFeatures File=" + ApplicationSettings.Window.FeaturesPath);
					}

					var path = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);

					// Offers to open the export in Dtm_map.exe from the application folder. The
					// file name is quoted so paths with spaces work. Without that program, a
					// message is shown instead.
					if (File.Exists(path + "\\Dtm_map.exe"))
					{
						if (BELMETOMessageBox.Show(Program.Language["MB_0052"], Program.Language["MB_0053"],
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							Start(path + "\\Dtm_map.exe", "\"" + SaveFileDialog.FileName + "\"");
						}
					}
					else
					{
						BELMETOMessageBox.Show(Program.Language["MB_0054"], Program.Language["MB_0053"]);
					}
				}
			};

			// Both handlers must be attached before RunWorkerAsync, or the worker would run with
			// no work to do.
			WorkerPool.ExportWorker.DoWork += WorkerPool.ExportWorkerDoWork;
			WorkerPool.ExportWorker.RunWorkerCompleted += WorkerPool.ExportWorkerCompleted;
			WorkerPool.ExportWorker.RunWorkerAsync();
		}

		/// <summary>
		/// Replaces the backup list for the named kind with a copy of each item, made through Copy.
		/// An unknown type string shows an error and leaves every backup unchanged.
		/// </summary>
		public void BackupGlobalData(string type)
		{
			switch (type)
			{
				case "Lines":
					Geometry.backupLines = new List<Line>();
					foreach (Line line in Geometry.Lines)
					{
						Geometry.backupLines.Add(line.Copy());
					}
					break;
				case "Points":
					Geometry.backupPoints = new List<CodedPoint>();
					foreach (CodedPoint point in Geometry.Points)
					{
						Geometry.backupPoints.Add(point.Copy());
					}
					break;
				case "SelectionZones":
					Geometry.backupSelectionZones = new List<ZonePolygon>();
					foreach (ZonePolygon sZone in Geometry.SelectionZones)
					{
						Geometry.backupSelectionZones.Add(sZone.Copy());
					}
					break;
				case "DeselectionZones":
					Geometry.backupDeselectionZones = new List<ZonePolygon>();
					foreach (ZonePolygon dZone in Geometry.DeselectionZones)
					{
						Geometry.backupDeselectionZones.Add(dZone.Copy());
					}
					break;
				default:
					BELMETOMessageBox.Show("Unrecognized type: " + type, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
			}
		}

		/// <summary>
		/// Rebuilds the live list from copies of the backup, then sets the backup to null. A
		/// BackupGlobalData call for the same type must come before each restore. The zone cases
		/// also reset the scene's selection polygon to an empty one, and the scene renders even for
		/// an unknown type.
		/// </summary>
		public void RestoreGlobalData(string type)
		{
			var scene = GetCurrentScene();

			switch (type)
			{
				case "Lines":
					Geometry.Lines = new List<Line>();
					foreach (Line line in Geometry.backupLines)
					{
						Geometry.Lines.Add(line.Copy());
					}
					Geometry.backupLines = null;
					break;

				case "Points":
					Geometry.Points = new List<CodedPoint>();
					foreach (CodedPoint point in Geometry.backupPoints)
					{
						Geometry.Points.Add(point.Copy());
					}
					Geometry.backupPoints = null;
					break;

				case "SelectionZones":
					Geometry.SelectionZones = new List<ZonePolygon>();
					foreach (ZonePolygon Zone in Geometry.backupSelectionZones)
					{
						Geometry.SelectionZones.Add(Zone.Copy());
					}
					Geometry.backupSelectionZones = null;
					scene.SelectionPolygon = new ZonePolygon();
					break;

				case "DeselectionZones":
					Geometry.DeselectionZones = new List<ZonePolygon>();
					foreach (ZonePolygon Zone in Geometry.backupDeselectionZones)
					{
						Geometry.DeselectionZones.Add(Zone.Copy());
					}
					Geometry.backupDeselectionZones = null;
					scene.SelectionPolygon = new ZonePolygon();
					break;
				default:
					BELMETOMessageBox.Show("Unrecognized type: " + type, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
			}

			scene.DoRender();
		}

		/// <summary>
		/// Lines and points only re-render. Both zone cases grow one Bounds over every selection
		/// zone and redraw the selection inside that area before rendering.
		/// </summary>
		public void UpdateGlobalData(string type)
		{
			var scene = GetCurrentScene();

			switch (type)
			{
				case "Lines":
				case "Points":
					break;
				case "SelectionZones":
					{
						Bounds bounds = new Bounds();
						foreach (ZonePolygon SelectedZone in Geometry.SelectionZones)
						{
							bounds.Update(SelectedZone.Bounds);
						}

						RedrawSelection(bounds, false, false);
					}
					break;
				case "DeselectionZones":
					Bounds bounds2 = new Bounds();
					foreach (ZonePolygon SelectedZone in Geometry.SelectionZones)
					{
						bounds2.Update(SelectedZone.Bounds);
					}

					RedrawSelection(bounds2, false, false);
					break;
				default:
					BELMETOMessageBox.Show("Unrecognized type: " + type, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
			}

			scene.DoRender();
		}

		/// <summary>
		/// Reads the ZonePolygon from the item's Value property by reflection, copies it into the
		/// scene's SelectionPolygon and renders. A null item returns early and an unknown type does
		/// nothing. An item without that property, or any other exception, is written to the
		/// console instead of being thrown.
		/// </summary>
		public void HighlightZone(string type, object item)
		{
			try
			{
				var scene = GetCurrentScene();
				int offset = 0;
				switch (type)
				{
					case "SelectionZones":
						{
							if (item == null)
							{
								return;
							}

							var value = (ZonePolygon)item.GetType().GetProperty("Value").GetValue(item, null);

							scene.SelectionPolygon = value.Copy();
							float[] array = new float[value.Points.Count * 3];
							float[] colors = new float[value.Points.Count * 3];

							Point3D center = scene.ModelBounds.Center;
							double x2 = center.X;
							double y2 = center.Y;

							for (int i = 0; i < value.Points.Count; i++)
							{
								Point2D point = value.Points[i];

								array[offset] = (float)(point.X - x2);
								colors[offset++] = 0f;
								array[offset] = (float)(point.Y - y2);
								colors[offset++] = 0f;
								array[offset] = (float)scene.ModelBounds.Max.Z;
								colors[offset++] = 1f;
							}

							scene.DoRender();
							break;
						}
					case "DeselectionZones":
						{
							if (item == null)
							{
								return;
							}
							var zonePolygon = (ZonePolygon)item.GetType().GetProperty("Value").GetValue(item, null);

							scene.SelectionPolygon = zonePolygon.Copy();
							float[] array2 = new float[zonePolygon.Points.Count * 3];
							float[] colors2 = new float[zonePolygon.Points.Count * 3];

							double x = scene.ModelBounds.Min.X + scene.ModelBounds.Size.X / 2d;
							double y = scene.ModelBounds.Min.Y + scene.ModelBounds.Size.Y / 2d;

							for (int j = 0; j < zonePolygon.Points.Count; j++)
							{
								var point = zonePolygon.Points[j];

								array2[offset] = (float)(point.X - x);
								colors2[offset++] = 0f;
								array2[offset] = (float)(point.Y - y);
								colors2[offset++] = 0f;
								array2[offset] = (float)scene.ModelBounds.Max.Z;
								colors2[offset++] = 1f;
							}

							scene.DoRender();
							break;
						}
				}
			}
			catch (Exception ex)
			{

				Console.WriteLine(ex.Message);
			}

		}
	}
}
