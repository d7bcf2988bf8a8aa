/*
 * A page whose button hides itself, starts a busy indicator, waits two seconds and then ends the
 * whole process with exit code 1.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SairApp : ContentPage
	{   
		public SairApp ()
		{
			InitializeComponent ();
            // Must follow InitializeComponent, which assigns btnSair from the XAML.
            btnSair.Clicked += OnClickSairApp;
		}

        async void OnClickSairApp(object sender, EventArgs e)
        {
            btnSair.IsVisible = false;
            actIndicator2.IsRunning = true;
            // The pause keeps the indicator visible before the process ends.
            await DandoUmTempo(2000);
            System.Environment.Exit(1);
        }
        private async Task DandoUmTempo(int valor)
        {
            await Task.Delay(valor);
        }
    }
}
