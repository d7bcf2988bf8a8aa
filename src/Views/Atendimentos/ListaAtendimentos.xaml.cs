/*
 * Shows a list of client attendances passed in by the caller, lets the user narrow it by client
 * name and phone through a popup, and opens the full record of a tapped entry. The filter popup
 * and the menu popup swap visibility. Each filter run starts again from the collection given to
 * the constructor, so filters never stack on earlier results.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ImoCorretor.Classes;

namespace ImoCorretor.Views.Atendimentos
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListaAtendimentos : PaginaAtendimentos
    {
        /// <summary>
        /// Collection from the constructor; filtering never changes it and only replaces the list
        /// view's ItemsSource.
        /// </summary>
        ObservableCollection<TabelaMsgUsuarios2> tabelamsgusuario;
        public string QueryInicial;
        public ObservableCollection<TabelaMsgUsuarios2> TabelaMsgUsuario { get => tabelamsgusuario; 
            set {
                tabelamsgusuario = value;
                OnPropertyChanged(nameof(TabelaMsgUsuario));
            }
        }
        public ListaAtendimentos(ObservableCollection<TabelaMsgUsuarios2> varatendimentosfiltrados,string TituloFiltro)
        {
            InitializeComponent();
            // Starts both filter boxes as empty strings, so FiltrandoDados can trim them before
            // the user types anything.
            LimpaFiltro();

            tabelamsgusuario = varatendimentosfiltrados;

            lstConsultaSimples.ItemsSource = tabelamsgusuario;

            // A null title shows as an empty label.
            LblStatus.Text = TituloFiltro ?? "";

            LblTotalAtendimentos.Text = "Total de " + tabelamsgusuario.Count().ToString() + " cliente(s)";

        }



        async void SelecaoAtendimentoNaConsultaSimples(object sender, SelectionChangedEventArgs e)
        {

            // Only the first selected item is used; if it is not a TabelaMsgUsuarios, the cast
            // gives null and nothing happens.
            var selectedItem =  (e.CurrentSelection).FirstOrDefault() as TabelaMsgUsuarios;
            // This also ends the second call that fires when the selection is cleared below.
            if (selectedItem == null) return;
            ObservableCollection<TabelaMsgUsuarios> tbms = new ObservableCollection<TabelaMsgUsuarios>();
            tbms.Add(selectedItem);
            await Navigation.PushAsync(new FichaCompletaAtendimento(tbms));
            // Clearing the selection lets a later tap on the same row raise SelectionChanged
            // again.
            lstConsultaSimples.SelectedItem = null;
        }

        public bool LimpaFiltro()
        {
            TxtFiltroNomeCliente.Text = "";
            TxtFiltroTelefone.Text = "";

            return true;
        }
        void ClickLimparFiltro(object sender, EventArgs e)
        {
            LimpaFiltro();
        }

        #region Eventos Menu com Popup Win4

        void OnClickFiltro(object sender, EventArgs e)
        {
            popupMenu1.IsVisible = false;
            popupFiltroView.IsVisible = true;
        }

        void OnClickOkFiltro(object sender, EventArgs args)
        {

            FiltrandoDados();
        }

        void OnClickCloseFiltro(object sender, EventArgs args)
        {
            popupFiltroView.IsVisible = false;
            popupMenu1.IsVisible = true;
        }

        void FiltrandoDados()
        {

            if (tabelamsgusuario != null)
            {
                // Rows are ordered by descending IdMsgUsuario; each filter step below keeps that
                // order.
                var dadosfiltrados = tabelamsgusuario.OrderByDescending(c => c.IdMsgUsuario);


                var strNomeCliente = TxtFiltroNomeCliente.Text.Trim();
                var strTelefone = TxtFiltroTelefone.Text.Trim();


                // A box that is empty after trimming skips its criterion; when both are set, a row
                // must match both.
                if (strNomeCliente != "")
                {
                    dadosfiltrados = dadosfiltrados.Where(c => c.NomeCliente.Contains(TxtFiltroNomeCliente.Text.Trim(), StringComparison.OrdinalIgnoreCase)).OrderByDescending(c => c.IdMsgUsuario);
                }

                if (strTelefone != "")
                {
                    // Matches if any of the three phone fields contains the text, ignoring case;
                    // for example, "99" keeps a row whose Telefone2 holds "(11) 99123".
                    dadosfiltrados = dadosfiltrados.Where(c => c.Telefone1.Contains(TxtFiltroTelefone.Text.Trim(), StringComparison.OrdinalIgnoreCase) 
                    || c.Telefone2.Contains(TxtFiltroTelefone.Text.Trim(), StringComparison.OrdinalIgnoreCase)
                    || c.Telefone3.Contains(TxtFiltroTelefone.Text.Trim(), StringComparison.OrdinalIgnoreCase)
                    ).OrderByDescending(c => c.IdMsgUsuario);
                }


                // Count() runs the query here; with no matches the list is emptied and a message
                // replaces the total.
                if (dadosfiltrados.Count() > 0)
                {
                    var newdadosfiltrados = new ObservableCollection<TabelaMsgUsuarios2>(dadosfiltrados);

                    lstConsultaSimples.ItemsSource = newdadosfiltrados;
                    LblTotalAtendimentos.Text = "Total de " + newdadosfiltrados.Count().ToString() + " cliente(s)";
                }
                else
                {
                    lstConsultaSimples.ItemsSource = Enumerable.Empty<TabelaMsgUsuarios2>();
                    LblTotalAtendimentos.Text = "Nenhum item foi encontrado!";
                }

            }


            // The menu comes back and the filter popup closes, even when there was no collection
            // to filter.
            popupMenu1.IsVisible = true;
            popupFiltroView.IsVisible = false;
        }



        #endregion
    }
}
