/*
 * Hosts a settings window that loads its layout from markup, binds it to a settings view model and
 * can be dragged by its top bar or logo. Saving is handed to the view model, and the window closes
 * only when that save reports success.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using LorriNex.Core.UI.ViewModels;
using System.IO;

namespace LorriNex.Core.UI
{
    public class SettingsWindow : Window
    {
        private SettingsViewModel _viewModel;

        public SettingsWindow()
        {
            // This must run before the FindControl lookups below, which need the loaded layout.
            InitializeComponent();
            _viewModel = new SettingsViewModel();
            DataContext = _viewModel;

            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            this.FindControl<Border>("TopBar").PointerPressed += (o,e) => BeginMoveDrag(e);
            this.FindControl<Image>("LogoImage").PointerPressed += (o,e) => BeginMoveDrag(e);
        }

        public void Cancel()
        {
            Close();
        }

        public async void SaveSettings()
        {
            if(await _viewModel.SaveSettings(this))
            {
                Close();
            }
        }

        public async void SelectDownloadsFolder()
        {
            var folderpickerdialog = new OpenFolderDialog();
            var folderpath = await folderpickerdialog.ShowAsync(this);

            // Directory.Exists returns false for a null or missing path, so cancelling the dialog
            // leaves the current folder value unchanged.
            if(Directory.Exists(folderpath))
            {
                _viewModel.DownloadFolderVal = folderpath;
            }
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
