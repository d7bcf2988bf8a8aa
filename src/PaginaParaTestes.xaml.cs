/*
 * Xamarin.Forms page with no code beyond building the controls declared in its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PaginaParaTestes : ContentPage
    {
        public PaginaParaTestes()
        {
            InitializeComponent();
        }
    }
}
