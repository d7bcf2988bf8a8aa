/*
 * Xamarin.Forms page whose layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Menu0 : ContentPage
    {
        public Menu0()
        {
            InitializeComponent();
        }
    }
}
