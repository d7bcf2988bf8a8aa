/*
 * A form page with no logic of its own; everything shown comes from the XAML loaded by
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Atendimentos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FichaVisitaFormularioDados : ContentPage
    {
        public FichaVisitaFormularioDados()
        {
            InitializeComponent();
        }
    }
}
