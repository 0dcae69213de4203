using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI.SplashScreen;
using Telerik.WinControls.UI;


namespace IxnoRia.Common
{
    public class SplashMessage
    {
        private System.Windows.Forms.Timer timer;
        private int currentProgress;
        public SplashMessage()
        {

        }

        /// <summary>
        /// Shows the splash screen over the given form and starts the progress timer.
        /// </summary>
        public void ShowSplash(Telerik.WinControls.UI.RadForm form ,string message)
        {
            timer = new System.Windows.Forms.Timer();
            timer.Interval = 500; // Update progress every 500ms
            timer.Tick += Timer_Tick;
            timer.Start();

            Size spsize = new Size(300, 50);
            // This centres the splash on the form. For example, Left 100 and Width 800 give an X
            // of 100 + (800 - 300) / 2 = 350.
            int customX = form.Left + (form.Width - spsize.Width) / 2;
            int customY = form.Top + (form.Height - spsize.Height) / 2;
            Point startPosition = new Point(customX, customY);

            RadSplashScreenManager.Show(
                settings: new RadSplashScreenSettings()
                {
                    StartPosition = SplashStartPosition.CenterScreen,
                    Location = startPosition,
                    Size = spsize,
                    State = SplashScreenProgressIndicatorState.Indeterminate,
                    Text = $"Loading... 0%"
                });
        }

        /// <summary>
        /// Handles the timer tick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Timer_Tick(object sender, EventArgs e)
        {

            // From zero, ten ticks of 500 ms reach 100% after about 5 seconds. The close happens
            // on the tick after that, so the splash is shown for roughly 7.5 seconds in total.
            if (currentProgress < 100)
            {
                // Update the progress
                currentProgress = Math.Min(100, currentProgress + 10); // Increment by 10% on each tick
                RadSplashScreenManager.SetProgress(currentProgress); // Update the splash screen's progress
                RadSplashScreenManager.SetContent($"Loading... {currentProgress}%"); // Update the text dynamically
              

                // Timer ticks run on the UI thread, so this sleep blocks the window for 2 seconds
                // before the next tick can close the splash.
                if (currentProgress == 100)
                {
                    RadSplashScreenManager.SetContent("Completed"); // Final message after progress reaches 100%
                    Thread.Sleep(2000);    //wait to let completion message be read
                }
            }
            else
            {
                // Stop the timer and close the splash screen when progress reaches 100%
                currentProgress = 0;
                // Resetting the progress to zero lets a later ShowSplash call start again from 0%.
                timer.Stop();
                RadSplashScreenManager.Close(); // Close the splash screen
            }

        }


     }
}
