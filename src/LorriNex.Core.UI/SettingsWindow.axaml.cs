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
            var filepickerdialog = new OpenFileDialog();
            filepickerdialog.AllowMultiple = false;
            var filepaths = await filepickerdialog.ShowAsync(this);

            if(filepaths == null || filepaths.Length == 0)
            {
                return;
            }

            if(Directory.Exists(filepaths[0]))
            {
                _viewModel.DownloadFolderVal = filepaths[0];
            }
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}
