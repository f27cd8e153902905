/*
 * Contract for the cross-section view. It takes a section from a scene at a mouse position, then
 * resets, cancels, updates or redraws it along with its scale and chainages. It also keeps each
 * section's bounds, bound colour and clipping box in step with the scene.
 */
using System.Windows.Forms;
using PrileLin.Controls;
using PrileLin.Controls.Rendering;
using BELMETO.Models;
using PrileLin.Views;
using System;

namespace PrileLin {
    public interface ICrossSection {
        CrossSectionView SectionView { get; set; }
        Boolean SavedChainages { get; set; }
        void GetCrossSection(BELMETOScene s, MouseEventArgs e);
        void ReturnCrossSection();
        void ResetCrossSection();
        void CancelSection();
        void UpdateSection();
        void DrawSectionScale();
        void SectionClick(object sender, MouseEventArgs e);
        void RedrawSection();
        void ManageSectionChainages();
        void AddSectionBounds(CrossSection section);
        void ClearSectionBounds();
        void UpdateSectionBoundsColor(CrossSection section);
        void UpdateSectionClippingBox(CrossSection section, BELMETOScene scene, MouseEventArgs e);
    }
}
