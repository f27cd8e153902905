/*
 * Contract for the DTM view: flags and toggles for the editing table, model info window and string
 * list, grid refresh and sorting by point property, GPF export, and LandXML, SHP and GENIO import.
 */
using System;
using System.Windows.Forms;
using PrileLin.Controls;
using BELMETO.Models;

namespace PrileLin {
    public interface IDTMView {
        Boolean ShowEditingTable { get; }
        Boolean ShowModelInfoWindow { get; }
        Boolean ShowStringList { get; }

        void UpdateGrid();
        void SortGrid(PointProperties property);
        void ExportGPF();
        void ImportLandXML();
        void ImportSHP();
        void ImportGENIO();
        void ToggleEditingTable(Boolean show);
        void ToggleModelInfoWindow(Boolean show);
        void ToggleStringList(Boolean show);
    }
}
