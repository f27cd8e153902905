/*
 * Starts the application the way its entry point does: language, settings, worker pool, then the
 * main window. The test then checks that the window opens with a single terrain view and reports
 * itself closed afterwards.
 */
using System.Windows.Forms;
using PrileLin.Views;
using Xunit;

namespace PrileLin.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void MainWindowOpensWithAnEmptyTerrainViewAndCloses()
        {
            // As Main builds it: language, settings, workers, then the main window.
            Program.Language.Setup();
            ApplicationSettings.Setup(new string[0], typeof(Program).Assembly.Location);
            WorkerPool.SetupWorkers();
            Program.MainForm = new MainWindow();
            Program.MainForm.Show();
            Application.DoEvents();

            Assert.Equal(1, Program.MainForm.NumberOfViews);
            Assert.IsType<DTMView>(Program.MainForm.CurrentView);

            Program.MainForm.Close();
            Assert.True(Program.MainForm.IsClosed);
        }
    }
}
