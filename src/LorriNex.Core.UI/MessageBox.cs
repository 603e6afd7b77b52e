/*
 * Builds a message window from its XAML, fills in the caller's text and upper-cased title, and
 * adds a row of buttons chosen by the button set. It returns a task that completes with the chosen
 * button's result. Each button click stores its result in a shared local and closes the window.
 * The window's Closed handler then completes the task with whatever value that local holds at that
 * moment.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Styling;
using Avalonia.Interactivity;
using System;
using System.Threading.Tasks;
using LorriNex.Core.UI.Models;
using LorriNex.Translations;
using System.Globalization;

namespace LorriNex.Core.UI
{
    public class MessageBox : Window
    {
        public MessageBox()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
        }

        public static Task<MessageBoxResult> Show(
            Window parent,
            String text,
            String title,
            MessageBoxButtons buttons = MessageBoxButtons.Ok)
        {
            var msgBox = new MessageBox()
            {
                Title = title,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            // Pressing anywhere on the grid named Panel starts a window move drag, so the window
            // can be dragged by that area.
            msgBox.FindControl<Grid>("Panel").PointerPressed += (o, e) =>
            {
                msgBox.BeginMoveDrag(e);
            };
            // A null title leaves the title text null rather than throwing, because of the
            // null-conditional call.
            msgBox.FindControl<TextBlock>("TitleText").Text = title?.ToUpper(CultureInfo.CurrentCulture);
            msgBox.FindControl<TextBlock>("Text").Text = text;

            var buttonPanel = msgBox.FindControl<StackPanel>("Buttons");
            // This is the result used when the window closes without a button click. For example,
            // a Cancel-only box closed another way still reports Ok.
            var res = MessageBoxResult.Ok;

            // This local function captures both res and msgBox. The click handler sets res before
            // calling Close, so the Closed handler sees the clicked button's result.
            void AddButton(String caption, MessageBoxResult r, bool isCancel)
            {
                var btn = new Button { Content = caption };
                btn.Click += (o, e) =>
                {
                    res = r;
                    msgBox.Close();
                };
                // The Cancel class marks a button for styling. In YesNo and YesNoCancel the No
                // button gets it too.
                if (isCancel)
                    btn.Classes.Add("Cancel");

                buttonPanel.Children.Add(btn);
            }

            switch (buttons)
            {
                case MessageBoxButtons.Ok:
                    AddButton(LanguageUtils.Translated("Msg_Okay", "Okay"), MessageBoxResult.Ok, false);
                    break;

                case MessageBoxButtons.OkCancel:
                    AddButton(LanguageUtils.Translated("Msg_Okay", "Okay"), MessageBoxResult.Ok, false);
                    AddButton(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;

                case MessageBoxButtons.YesCancel:
                    AddButton(LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    AddButton(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;

                case MessageBoxButtons.YesNo:
                    AddButton(LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    AddButton(LanguageUtils.Translated("Msg_No", "No"), MessageBoxResult.No, true);
                    break;

                case MessageBoxButtons.YesNoCancel:
                    AddButton(LanguageUtils.Translated("Msg_YES", "Yes"), MessageBoxResult.Yes, false);
                    AddButton(LanguageUtils.Translated("Msg_No", "No"), MessageBoxResult.No, true);
                    AddButton(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;

                case MessageBoxButtons.Cancel:
                    AddButton(LanguageUtils.Translated("Msg_CANCEL", "Cancel"), MessageBoxResult.Cancel, true);
                    break;

                // Any value not listed above falls back to a single Okay button.
                default:
                    AddButton(LanguageUtils.Translated("Msg_Okay", "Okay"), MessageBoxResult.Ok, false);
                    break;
            }
            var tcs = new TaskCompletionSource<MessageBoxResult>();
            // The task is completed from Closed, not from the click. TrySetResult ignores any
            // later attempt once the task is set.
            msgBox.Closed += (o, e) =>
            {
                tcs.TrySetResult(res);
            };

            // With a parent the box is modal to it. The task that ShowDialog returns is not used,
            // and the result arrives only through tcs.
            if (parent != null)
            {
                msgBox.ShowDialog(parent);
            }
            else
            {
                msgBox.Show();
            }
            return tcs.Task;
        }
    }
}
