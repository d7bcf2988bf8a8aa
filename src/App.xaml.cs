/*
 * Starts the app: loads its compiled XAML, then shows Login as the root page.
 */
using ImoCorretor.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();

            MainPage = new Login();
        }
    }
}
