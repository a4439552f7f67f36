using System;
using System.Windows;

namespace GridTestWPF
{
    public class App : Application
    {
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
      StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [STAThread]
        public static void Main()
        {
            System.Windows.SplashScreen ss = new System.Windows.SplashScreen("images/splash.png");
            ss.Show(true);

            GridTestWPF.App app = new GridTestWPF.App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
