/*
 * Contract for managing models: loading as foreground or background, unloading, replacing and
 * finding datasources, refreshing the tree and view, and saving or closing. CanSave may change the
 * file name it receives.
 */
using BELMETO.Models;
using System;

namespace PrileLin {
    public interface IFileControl {
        void LoadForegroundModel(Datasource model);
        void LoadBackgroundModel(Datasource model);
        void UnloadModel(Datasource model);
        Boolean ContainsFile(Datasource file);
        void UpdateModel(Datasource oldModel, Datasource newModel);
        void UpdateModelTree();
        void UpdateView();

        Boolean CanSave(ref string fileName);
        Boolean SaveModel();
        Boolean SaveModelAs();
        Boolean CloseFile();
    }
}
