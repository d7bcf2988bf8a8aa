/*
 * A Xamarin.Forms page for editing a property search filter. It restores a FiltrosParaLaudos
 * object from JSON kept in Application.Current.Properties under "FiltroConsultaImoveis", or builds
 * a default one, and binds it as the BindingContext. It loads the user list from a web-service
 * query to fill the opcionista picker. On OK it writes the filter back as JSON, saves the
 * properties, broadcasts "MsgFiltrosImoveis" and closes the modal. The text-change handlers
 * rebuild the range labels for area and value as the user types.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ImoCorretor.Classes;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Imoveis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImoveisFiltros : ContentPage
    {
        /// <summary>
        /// Raises PropertyChanged on every set, because AtualizaUsuarios replaces the whole
        /// collection rather than editing it.
        /// </summary>
        public ObservableCollection<User> ListaCorretores
        {
            get => _listacorretores;
            set
            {
                _listacorretores = value;
                OnPropertyChanged("ListaCorretores");
            }
        }

        private ObservableCollection<User> _listacorretores;

        public string FiltroSetor = "";
        
        public string UsuarioLogadoSetoresAcesso = "";
        /// <summary>
        /// Replaced in AguardaMontaDados by the stored value, or by "" when that value is null.
        /// </summary>
        public string UsuarioPerfilImovel = "AVULSO";

        /// <summary>
        /// Bound as BindingContext. It is swapped for a new instance on restore and on clear, so
        /// BindingContext has to be reassigned each time.
        /// </summary>
        public FiltrosParaLaudos SourceFiltroImovel = new FiltrosParaLaudos();

        public ImoveisFiltros()
        {
            InitializeComponent();

            // Called without await, so loading continues after the constructor returns and the
            // page can appear before the users arrive.
            AguardaMontaDados();
        }

        /// <summary>
        /// Order matters here. The access sectors are read before LimpaFiltro uses them. The filter
        /// is settled before AtualizaUsuarios, which selects the picker item by
        /// SourceFiltroImovel.opcionista1.
        /// </summary>
        private async void AguardaMontaDados()
        {
            UsuarioLogadoSetoresAcesso = Application.Current.Properties["UsuarioLogadoSetoresAcesso"]?.ToString() ??
                                         "";

            UsuarioPerfilImovel =
                Application.Current.Properties["UsuarioPerfilImovel"]?.ToString() ??
                "";

            CarregaTipoSubtipoCategoria("TIPO");
            CarregaTipoSubtipoCategoria("SUBTIPO");
            CarregaTipoSubtipoCategoria("CATEGORIA");

            // A saved filter is used exactly as stored and overrides the sector defaults from
            // LimpaFiltro.
            if (Application.Current.Properties.ContainsKey("FiltroConsultaImoveis"))
            {
                var filtrojson = Application.Current.Properties["FiltroConsultaImoveis"].ToString();
                SourceFiltroImovel = JsonConvert.DeserializeObject<FiltrosParaLaudos>(filtrojson);

                BindingContext = SourceFiltroImovel;
            }
            else
            {
                // At this point ListaCorretores is still null, so the picker reset inside
                // LimpaFiltro is skipped through the null-conditional.
                await LimpaFiltro();
            }

            await AtualizaUsuarios();
        }


        /// <summary>
        /// Returns "ok" when users load, or "erro" after showing a message. The query aliases
        /// columns such as `Nome do Usuario` as Nome, so the rows map onto User properties.
        /// </summary>
        private async Task<string> AtualizaUsuarios()
        {
            // The explicit IS NULL keeps users with no status, because in SQL `status`<>'EXCLUIDO'
            // is not true when status is NULL.
            var condicaoWhere2 = "(`status`<>'EXCLUIDO' or `status` IS NULL)";

            string query2 =
                "SELECT id,`Nome do Usuario` as Nome,setor as Setor, setores_acesso as SetoresAcesso,Observacao as Funcao" +
                ", bloqueado as Bloqueado, ONLINE as Online";

            query2 += ",ver_proprietario_venda as UsuarioVerProprietario, PoderVerProprietarioTodosImoveis" +
                      ", perfil_corretor as PerfilCorretor";

            query2 += " FROM `usuario`";

            query2 += " WHERE " + condicaoWhere2;

            query2 += " ORDER BY `Nome do Usuario`";

            var callwebservice = new WebServiceWill();
            try
            {
                ListaCorretores = JsonConvert.DeserializeObject<ObservableCollection<User>>(
                    await callwebservice.ConsultaGenericaWebService(query2));

                if (ListaCorretores != null)
                {
                    // Adds a blank user with Id 0 after the name-ordered rows, so it appears last.
                    // It serves as the "no opcionista" choice that LimpaFiltro selects by Nome ==
                    // "".
                    ListaCorretores.Add(new User {Id = 0, Nome = ""});
                    comOpcionista1.ItemsSource = ListaCorretores;
                    // If opcionista1 matches no name, FirstOrDefault yields null and the picker
                    // shows no selection.
                    comOpcionista1.SelectedItem = ListaCorretores.FirstOrDefault(x => x.Nome == SourceFiltroImovel.opcionista1);

                    return "ok";
                }
                else
                {
                    IsBusy = false;
                    await DisplayActionSheet("Não foi encontrado usuários no cadastro!",
                        "OK", null);

                    return "erro";
                }
            }
            catch (Exception e)
            {
                IsBusy = false;
                // The whole exception text is appended to the message shown to the user.
                await DisplayActionSheet("PROBLEMA COM CONEXÃO DE INTERNET: " + e,
                    "OK", null);

                return "erro";
            }
        }

        /// <summary>
        /// Sector checks are substring tests, and the last match wins. For example, "LOCAÇÃO,VENDA"
        /// gives Setor "VENDA" while FiltroSetor stays "LOCAÇÃO". If nothing matches, Setor keeps
        /// the default of the new object.
        /// </summary>
        public async Task<bool> LimpaFiltro()
        {
            SourceFiltroImovel = new FiltrosParaLaudos();

            if (UsuarioLogadoSetoresAcesso.IndexOf("LOCAÇÃO") >= 0)
            {
                SourceFiltroImovel.Setor = "LOCAÇÃO";
                FiltroSetor = "LOCAÇÃO";
            }

            if (UsuarioLogadoSetoresAcesso.IndexOf("VENDA") >= 0)
            {
                SourceFiltroImovel.Setor = "VENDA";
            }

            if (UsuarioLogadoSetoresAcesso.IndexOf("TODOS") >= 0)
            {
                SourceFiltroImovel.Setor = "VENDA";
            }

            SourceFiltroImovel.Operacao = "DISPONÍVEIS";

            SourceFiltroImovel.Tipo = "";
            SourceFiltroImovel.SubTipo = "";
            SourceFiltroImovel.Categoria = "";
            SourceFiltroImovel.Codigo = "";

            BindingContext = SourceFiltroImovel;
            // Selects the blank user added by AtualizaUsuarios. This does nothing while the list
            // has not loaded yet.
            comOpcionista1.SelectedItem = ListaCorretores?.FirstOrDefault(x => x.Nome == "");

            return true;
        }

        /// <summary>
        /// The filter is saved before the message is sent, so receivers that read
        /// "FiltroConsultaImoveis" see the new value. The message is sent with an empty string as
        /// the sender.
        /// </summary>
        private async void OnClickOkFiltro(object sender, EventArgs e)
        {
            var filtrojson = JsonConvert.SerializeObject(SourceFiltroImovel);
            Application.Current.Properties["FiltroConsultaImoveis"] = filtrojson;
            await Application.Current.SavePropertiesAsync();

            MessagingCenter.Send("", "MsgFiltrosImoveis");

            await this.Navigation.PopModalAsync();
        }

        /// <summary>
        /// Changing the type reloads the dependent subtype and category lists. Changing the subtype
        /// reloads only the categories.
        /// </summary>
        private void SelecaoFiltroTipo(object sender, EventArgs e)
        {
            CarregaTipoSubtipoCategoria("SUBTIPO");
            CarregaTipoSubtipoCategoria("CATEGORIA");
        }

        private void SelecaoFiltroSubTipo(object sender, EventArgs e)
        {
            CarregaTipoSubtipoCategoria("CATEGORIA");
        }

        private void SelecaoFiltroCategoria(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// Non-numeric or empty text parses as 0. Start 80 with end empty gives "A PARTIR DE 80m²".
        /// Start 0 with end 120 gives "ATÉ 120m²". Both positive gives the "DE … ATÉ" form in any
        /// order, so 150 and 100 gives "DE 150m² ATÉ 100m²". Both 0 shows the prompt.
        /// </summary>
        private void TxtFiltroMetragemInicial_TextChanged(object sender, TextChangedEventArgs e)
        {
            var metragem1 = 0;
            var metragem2 = 0;
            int.TryParse(e.NewTextValue, out metragem1);
            int.TryParse(TxtFiltroMetragemFinal.Text, out metragem2);

            if (metragem1 > metragem2 && metragem2 == 0)
            {
                LblFiltroMetragem.Text = "METRAGEM A PARTIR DE " + metragem1 + "m²";
                return;
            }

            if (metragem1 < metragem2 && metragem1 == 0)
            {
                LblFiltroMetragem.Text = "METRAGEM (m²) ATÉ " + metragem2 + "m²";
                return;
            }

            if (metragem1 > 0 && metragem2 > 0)
            {
                LblFiltroMetragem.Text = "METRAGEM (m²) DE " + metragem1 + "m² ATÉ " + metragem2 + "m²";
                return;
            }

            LblFiltroMetragem.Text = " INFORME METRAGEM DESEJADA (m²) ";
        }

        /// <summary>
        /// Same rules as the start handler. Here the new text is the end value and the start is
        /// read from its control, since only the changed entry's value comes in the event.
        /// </summary>
        private void TxtFiltroMetragemFinal_TextChanged(object sender, TextChangedEventArgs e)
        {
            var metragem1 = 0;
            var metragem2 = 0;
            int.TryParse(e.NewTextValue, out metragem2);
            int.TryParse(TxtFiltroMetragemInicial.Text, out metragem1);

            if (metragem1 > metragem2 && metragem2 == 0)
            {
                LblFiltroMetragem.Text = "METRAGEM A PARTIR DE " + metragem1 + "m²";
                return;
            }

            if (metragem1 < metragem2 && metragem1 == 0)
            {
                LblFiltroMetragem.Text = "METRAGEM (m²) ATÉ " + metragem2 + "m²";
                return;
            }

            if (metragem1 > 0 && metragem2 > 0)
            {
                LblFiltroMetragem.Text = "METRAGEM (m²) DE " + metragem1 + "m² ATÉ " + metragem2 + "m²";
                return;
            }

            LblFiltroMetragem.Text = " INFORME METRAGEM DESEJADA (m²) ";
        }

        /// <summary>
        /// Same range rules in whole reais. Text with decimals or thousands separators fails
        /// int.TryParse and counts as 0.
        /// </summary>
        private void TxtFiltroValorFinal_TextChanged(object sender, TextChangedEventArgs e)
        {
            var valor1 = 0;
            var valor2 = 0;
            int.TryParse(e.NewTextValue, out valor2);
            int.TryParse(TxtFiltroValorInicial.Text, out valor1);

            if (valor1 > valor2 && valor2 == 0)
            {
                LblFiltroValor.Text = "VALOR A PARTIR DE R$ " + valor1;
                return;
            }

            if (valor1 < valor2 && valor1 == 0)
            {
                LblFiltroValor.Text = "VALOR ATÉ R$ " + valor2;
                return;
            }

            if (valor1 > 0 && valor2 > 0)
            {
                LblFiltroValor.Text = "VALOR DE R$ " + valor1 + " ATÉ R$ " + valor2;
                return;
            }

            LblFiltroValor.Text = " INFORME VALOR DESEJADA (R$) ";
        }

        /// <summary>
        /// Mirror of the end-value handler, with the new text taken as the start value. Its prompt
        /// text differs slightly from the one in the end-value handler.
        /// </summary>
        private void TxtFiltroValorInicial_TextChanged(object sender, TextChangedEventArgs e)
        {
            var valor1 = 0;
            var valor2 = 0;
            int.TryParse(e.NewTextValue, out valor1);
            int.TryParse(TxtFiltroValorFinal.Text, out valor2);

            if (valor1 > valor2 && valor2 == 0)
            {
                LblFiltroValor.Text = "VALOR A PARTIR DE R$ " + valor1;
                return;
            }

            if (valor1 < valor2 && valor1 == 0)
            {
                LblFiltroValor.Text = "VALOR ATÉ R$ " + valor2;
                return;
            }

            if (valor1 > 0 && valor2 > 0)
            {
                LblFiltroValor.Text = "VALOR DE R$ " + valor1 + " ATÉ R$ " + valor2;
                return;
            }

            LblFiltroValor.Text = " INFORME VALOR DESEJADO (R$) ";
        }

        /// <summary>
        /// Resets the bound filter to defaults. Nothing is persisted until OK is pressed.
        /// </summary>
        private async void ClickLimparFiltro(object sender, EventArgs e)
        {
            await LimpaFiltro();
        }
    }
}
