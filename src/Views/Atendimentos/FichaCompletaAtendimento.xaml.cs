/*
 * Shows a page whose label reports how many user message records were handed to it; the collection
 * is counted once in the constructor and is not stored or displayed.
 */
using ImoCorretor.Classes;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace ImoCorretor.Views.Atendimentos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FichaCompletaAtendimento : ContentPage
    {
        public FichaCompletaAtendimento(ObservableCollection<TabelaMsgUsuarios> VarFicha)
        {
            InitializeComponent();
            lblInfo.Text = "Ficha Atendimento: " + VarFicha.Count().ToString();
        }
    }
}
