// Uses the public surface of 012: a survey and its store, the survey web service's address, the
// survey window on a local page, and the system information suppliers.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CalbeTro.Platform.Surveys;
using CalbeTro.Platform.SystemInformation;

static class Program
{
    [STAThread]
    static void Main()
    {
        Survey survey = new Survey("Accounts", "UK", "1.0", SurveyType.Application) { AppInitDate = DateTime.Now, SurveyName = "Accounts survey" };
        Settings.Current.Surveys.Add(survey);
        for (int i = 0; i < 3; i++)
            survey.AddAppRun();
        Console.WriteLine("Runs: {0}, due: {1}", survey.AppRunCount, survey.IsDue);
        // This is set after the runs, so the next IsDue reads the same count of 3 under the new
        // prompt interval.
        survey.RunsBeforePrompt = 3;
        Console.WriteLine("Due after {0} runs with a prompt every 3: {1}", survey.AppRunCount, survey.IsDue);
        survey.Defer();
        Console.WriteLine("Deferred until {0:d}, due: {1}", survey.DeferredUntilDate, survey.IsDue);
        // Reload reads the settings back, so the count and the last survey's run total printed
        // next show what was kept.
        Settings.Reload();
        Console.WriteLine("Saved in {0}: {1} survey(s), {2} runs", Settings.FilePath, Settings.Current.Surveys.Count, Settings.Current.Surveys.Last().AppRunCount);

        // The relative name puts the file in the current directory, and it is written before
        // WebService.Instance is first used.
        File.WriteAllText("SurveyServiceWSConfiguration.xml", "<WSURLConfig><Url>http://127.0.0.1:8732/SurveyService.asmx</Url></WSURLConfig>");
        Console.WriteLine("Survey web service: {0}", WebService.Instance.Url);

        string page = Path.Combine(Path.GetTempPath(), "survey.html");
        File.WriteAllText(page, "<html><body><p>How do you rate the software?</p></body></html>");
        var form = new CalbeTro.Platform.Surveys.UI.MainForm(survey, System.Globalization.CultureInfo.CurrentCulture) { WindowState = FormWindowState.Normal, Width = 640, Height = 480 };
        // This handler is attached before Application.Run, so an exception thrown in this thread's
        // UI handlers is printed instead of going to the default error dialog.
        Application.ThreadException += (s, e) => Console.WriteLine("{0}: {1}", e.Exception.GetType().Name, e.Exception.Message);
        // The survey window is closed after a moment; a second timer answers the CloseForm it asks.
        var closeTimer = new Timer { Interval = 1500 };
        var answerTimer = new Timer { Interval = 500 };
        closeTimer.Tick += delegate
        {
            closeTimer.Stop();
            answerTimer.Start();
            Console.WriteLine("Closing the survey window");
            // Windows Forms timers tick through the UI thread's message loop, so if closing opens
            // a dialog with its own loop, the answer timer still runs inside it.
            form.Close();
        };
        answerTimer.Tick += delegate
        {
            // The result is null until the dialog is open, and each 500 ms tick looks again.
            Form closeForm = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is CalbeTro.Platform.Surveys.UI.CloseForm);
            if (closeForm != null)
            {
                answerTimer.Stop();
                Console.WriteLine("CloseForm asks: {0}", closeForm.Controls["lblClose"].Text);
                ((Button)closeForm.Controls["bnYes"]).PerformClick();
            }
        };
        // new Uri(page).AbsoluteUri turns the temp path into a file URI, and the page load and the
        // 1.5 s countdown start only once the window is shown.
        form.Shown += delegate { form.ShowUrl(new Uri(page).AbsoluteUri); closeTimer.Start(); };
        Application.Run(form);
        Console.WriteLine("Survey window closed");

        IInfoSupplier screen = new ScreenInfo();
        Console.WriteLine(PropertyGatherer.AsString(screen));
        Console.WriteLine(PropertyGatherer.AsXML(screen));
        // Each supplier is built inside the try through its factory, so a failure in a constructor
        // or in gathering is printed and the next supplier still runs.
        foreach (Func<IInfoSupplier> supplier in new Func<IInfoSupplier>[] { () => new OperatingSystemInfo(), () => new NetworkInfo() })
        {
            try
            {
                Console.WriteLine(PropertyGatherer.AsString(supplier()));
            }
            catch (Exception e)
            {
                Console.WriteLine("{0}: {1}", e.GetType().Name, e.Message);
            }
        }
    }
}
