/*
 * Lists properties page by page from a remote web service, using a SQL query built from a filter
 * saved in the app properties. It also lets the user tick properties to build a selection, which
 * can be sent as links by e-mail or WhatsApp. The constructor reads connection and link settings
 * from Application.Current.Properties and runs the first load, which always uses the default
 * filter. Later loads are triggered by filter-screen messages, the OK and paging buttons, or
 * clearing the selection. ItensListagemImoveis holds the current page, while ListaSelecionado
 * keeps the ticked items across reloads and is broadcast after each change. PaginaAtual and
 * TotalPaginas drive the LIMIT offset and which paging buttons are shown.
 */
using System;
using System.Net.Http;
using ImoCorretor.Classes;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.OpenWhatsApp;
using Xamarin.Forms.Xaml;
using ImoCorretor.Views;
using System.Collections.ObjectModel;
using System.Linq;
using System.Data;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.ComponentModel;
using ImoCorretor.Views.Atendimentos;

namespace ImoCorretor.Views.Imoveis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImoveisConsulta : ContentPage
    {
        private ObservableCollection<Imovel> itenslistagemimoveis;
        /// <summary>
        /// Both are doubles, so TotalImoveis / 100 below is a floating division that Math.Ceiling
        /// can round up; 250 matches give 2.5 and so 3 pages.
        /// </summary>
        public double TotalPaginas = 0;
        public double TotalImoveis = 0;

        /// <summary>
        /// The setter raises OnPropertyChanged because the page is its own BindingContext;
        /// LoadListagemImoveis also assigns listView.ItemsSource directly after setting this.
        /// </summary>
        public ObservableCollection<Imovel> ItensListagemImoveis
        {
            get => itenslistagemimoveis;
            set
            {
                itenslistagemimoveis = value;
                OnPropertyChanged(nameof(ItensListagemImoveis));
            }
        }

        // LISTA CONTENDO CODIGO DOS IMOVEIS SELECIONADOS PARA ENVIAR P/ WHATSAPP
        private ObservableCollection<Imovel> listaselecionado;
        /// <summary>
        /// Keeps the ticked properties across page changes and reloads. Entries are matched by
        /// Codigo rather than by instance, because each reload deserializes new Imovel objects.
        /// </summary>
        public ObservableCollection<Imovel> ListaSelecionado
        {
            get => listaselecionado;
            set
            {
                listaselecionado = value;
                OnPropertyChanged(nameof(ListaSelecionado));
            }
        }

        private ObservableCollection<Corretores> listacorretores;
        public ObservableCollection<Corretores> ListaCorretores
        {
            get => listacorretores;
            set
            {
                listacorretores = value;
                OnPropertyChanged(nameof(ListaCorretores));
            }
        }

        private ObservableCollection<OpcoesDeMenu> submenu1;
        public ObservableCollection<OpcoesDeMenu> SubMenu1
        {
            get => submenu1;
            set
            {
                submenu1 = value;
                OnPropertyChanged(nameof(SubMenu1));
            }
        }

        /// <summary>
        /// These settings stay empty unless the app properties contain "ServerMysql" when the page
        /// is constructed.
        /// </summary>
        public string Host = "";
        public string User = "";
        public string Pass = "";
        public string Database = "";
        /// <summary>
        /// LoadListagemImoveis searches this with IndexOf to choose the default sector, so it may
        /// hold several sector names at once.
        /// </summary>
        public string UsuarioLogadoSetoresAcesso = "";
        /// <summary>
        /// Only the value "TERRENO" gives terreno_especial = 'S'. Every other value gives 'N',
        /// including the empty string stored when the property is null.
        /// </summary>
        public string UsuarioPerfilImovel = "AVULSO";

        /// <summary>
        /// Prepended inside the SQL to each photo file name, so FotoPrincipal comes back as the
        /// directory text followed by the file name.
        /// </summary>
        public string FotosLaudosDiretorioURL = "";
        public string CorretorSelecionadoNoFiltro = "VENDA";

        /// <summary>
        /// One-based page number; the paging buttons change it and LoadListagemImoveis turns it
        /// into the LIMIT offset.
        /// </summary>
        public double PaginaAtual = 1;
        public string FiltroSetor = "";

        /// <summary>
        /// Base text for the e-mail and WhatsApp links. When CampoParaComplementoLinkFotosSite is
        /// exactly "Id", each link ends with the property Id; otherwise it ends with its Codigo.
        /// </summary>
        public string LinkFotosImovelSite = "";
        public string CampoParaComplementoLinkFotosSite = "";

        public Imovel SourceLaudoImovel = new Imovel();

        //PROPRIEDADE P/ GUARDAR FILTRO A SER UTILIZADO
        public string varFiltro = "";

        public ImoveisConsulta()
        {
            InitializeComponent();

            // Binding to the page itself lets the XAML bind to the collection properties above.
            BindingContext = this;
            IsBusy = false;

            // Removing any saved filter makes the first load build the default filter (available
            // properties in the user's sector) instead of reusing the previous one.
            if (Application.Current.Properties.ContainsKey("FiltroConsultaImoveis"))
            {
                Application.Current.Properties.Remove("FiltroConsultaImoveis");
                Application.Current.SavePropertiesAsync();
            }

            // The filter screen answers through this message, and the filter button disabled in
            // OnClickFiltro is re-enabled here. The reply is kept in varFiltro, and the list
            // reloads unless the reply is "FiltroCancelado". LoadListagemImoveis reads the filter
            // itself from the app properties, not from this text.
            MessagingCenter.Subscribe<string>(this, "MsgFiltrosImoveis", (message) =>
            {
                btnFiltro.IsEnabled = true;

                varFiltro = message;

                if (message != "FiltroCancelado")
                {
                    LoadListagemImoveis();
                }
            });

            //[MENSAGEM]->CONTAGEM DOS ATENDIMENTOS FEITOS POR CLIENTE
            MessagingCenter.Subscribe<Message>(this, "AtendimentosPendentes", (message) =>
            {
                // A count of zero hides the badge and clears its text; any other count is shown as
                // plain text, so 3 shows "3".
                int numero = Convert.ToInt32(message.Value);
                if (numero == 0)
                {
                    btnAvisoCliente.IsVisible = false;
                    btnAvisoCliente.Text = "";
                }
                else
                {
                    btnAvisoCliente.IsVisible = true;
                    btnAvisoCliente.Text = "" + numero + "";
                }

            });


            // Created before the first load because LoadListagemImoveis and
            // MarcaDesmarcaSelecaoLista iterate it.
            ListaSelecionado = new ObservableCollection<Imovel>();

            SubMenu1 = new ObservableCollection<OpcoesDeMenu>();
            // OpcoesEscolhidaSubMenu1 picks the action by Titulo, so these titles must match the
            // strings compared there exactly.
            OpcoesDeMenu opcao1 = new OpcoesDeMenu() { Id = 1, Titulo = "LIMPAR LISTA" };
            OpcoesDeMenu opcao2 = new OpcoesDeMenu() { Id = 2, Titulo = "Link por WhatsApp" };
            OpcoesDeMenu opcao3 = new OpcoesDeMenu() { Id = 3, Titulo = "Link por Email" };
            SubMenu1.Add(opcao1);
            SubMenu1.Add(opcao2);
            SubMenu1.Add(opcao3);

            OpcoesSelecionados.ItemsSource = SubMenu1;

            // The reads below index the app properties directly, so once "ServerMysql" is present,
            // the user, password, database and photo-directory keys must exist too. Only the two
            // site-link keys are checked before reading.
            if (Application.Current.Properties.ContainsKey("ServerMysql"))
            {
                Host = Application.Current.Properties["ServerMysql"].ToString();
                User = Application.Current.Properties["UserMysql"].ToString();
                Pass = Application.Current.Properties["PassMysql"].ToString();
                Database = Application.Current.Properties["DatabaseMysql"].ToString();

                UsuarioLogadoSetoresAcesso = Application.Current.Properties["UsuarioLogadoSetoresAcesso"]?.ToString() ?? "";
                FotosLaudosDiretorioURL = Application.Current.Properties["FotosLaudosDiretorioURL"].ToString();
                UsuarioPerfilImovel = Application.Current.Properties["UsuarioPerfilImovel"]?.ToString() ?? "";

                if (Application.Current.Properties.ContainsKey("LinkFotosImovelSite"))
                {
                    LinkFotosImovelSite = Application.Current.Properties["LinkFotosImovelSite"]?.ToString();
                }
                if (Application.Current.Properties.ContainsKey("CampoParaComplementoLinkFotosSite"))
                {
                    CampoParaComplementoLinkFotosSite = Application.Current.Properties["CampoParaComplementoLinkFotosSite"]?.ToString();
                }

                // Initial load, reached only when the connection settings exist.
                LoadListagemImoveis();
            }

        }

        // PROTEGE VALORES DE TEXTO INSERIDOS NO SQL
        private static string ProtegeTextoSql(string valor)
        {
            // A null value gives "", so callers can concatenate the result without checks.
            if (valor == null)
                return "";
            // Doubles backslashes and single quotes so the value stays inside its quoted SQL
            // literal; O'Brien becomes O''Brien and a\b becomes a\\b.
            return valor.Replace("\\", "\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Builds the WHERE clause from the saved or default filter and fetches one page of 100
        /// rows from the web service. It then updates the list, total, page label and paging
        /// buttons. Because it is async void, callers do not wait for it; IsBusy covers the wait.
        /// The default false resets to page 1, while true keeps the PaginaAtual set by the paging
        /// handlers.
        /// </summary>
        public async void LoadListagemImoveis(bool CliquePaginacao = false)
        {
            var FuncaoWebService = new WebServiceWill();
            // "S" runs the query; "N" means offline, where only the alert is shown and the list
            // popup is reopened unchanged.
            String FazConsulta = "S";

            // verifica o acesso a internet
            if (Connectivity.NetworkAccess != NetworkAccess.Internet)
            {
                FazConsulta = "N";
                await DisplayAlert("INTERNET OFFLINE", "VOCÊ ESTÁ SEM CONEXÃO COM A INTERNET!, NÃO SERÁ EFETUADO O FILTRO DE DADOS.", "OK");
            }

            switch (FazConsulta)
            {
                case "S":

                    if (!CliquePaginacao)
                    {
                        // A new filter or plain reload starts from the first page.
                        PaginaAtual = 1;
                    }

                    IsBusy = true;

                    FiltrosParaLaudos filtros = new FiltrosParaLaudos();

                    // The filter is read as JSON under this key. When the key is absent, which is
                    // always the case on the first load, the defaults below apply.
                    if (Application.Current.Properties.ContainsKey("FiltroConsultaImoveis"))
                    {
                        filtros = JsonConvert.DeserializeObject<FiltrosParaLaudos>(Application.Current.Properties["FiltroConsultaImoveis"].ToString());
                    }
                    else //se estiver vazio o filtro, carrega o padrao  ao entrar na tela
                    {
                        filtros.Operacao = "DISPONÍVEIS";

                        // caso ele tenha acesso em apenas um setor, adiciona no filtro como padrao
                        if (UsuarioLogadoSetoresAcesso.IndexOf("LOCAÇÃO") >= 0)
                        {
                            filtros.Setor = "LOCAÇÃO";
                            FiltroSetor = "LOCAÇÃO";
                        }

                        if (UsuarioLogadoSetoresAcesso.IndexOf("VENDA") >= 0)
                        {
                            filtros.Setor = "VENDA";
                        }

                        if (UsuarioLogadoSetoresAcesso.IndexOf("TODOS") >= 0)
                        {
                            filtros.Setor = "VENDA";
                        }
                    }

                    // This base condition is in every query; each clause below is appended with
                    // AND.
                    var strSQL = "tbIMO.`Operacao`<>'EXCLUIDO'";

                    // "DISPONÍVEIS" means approved (aprovado_por filled) and offered for sale or
                    // rent, and "INDISPONÍVEIS" means approved with any other operation. "PARA
                    // APROVAR" means not yet approved; any other Operacao adds no clause.
                    if (filtros.Operacao == "DISPONÍVEIS")
                    {
                        strSQL += " AND (tbIMO.`aprovado_por`<>'' and not tbIMO.`aprovado_por` is null) AND (tbIMO.`OPERACAO`='P/VENDA' or tbIMO.`OPERACAO`='P/ALUGUEL')";
                    }

                    if (filtros.Operacao == "INDISPONÍVEIS")
                    {
                        strSQL += " AND (tbIMO.`aprovado_por`<>'' and not tbIMO.`aprovado_por` is null) AND (tbIMO.`OPERACAO`<>'P/VENDA' AND tbIMO.`OPERACAO`<>'P/ALUGUEL')";
                    }

                    if (filtros.Operacao == "PARA APROVAR")
                    {
                        strSQL += " AND (tbIMO.`aprovado_por`='' or tbIMO.`aprovado_por` is null)";
                    }

                    if (UsuarioPerfilImovel == "TERRENO")
                    {
                        strSQL += " AND tbIMO.terreno_especial ='S'";
                    }
                    else
                    {
                        strSQL += " AND tbIMO.terreno_especial ='N'";
                    }

                    // FiltroSetor is refreshed from the filter on every load. VENDA maps to setor
                    // 'CORRETAGEM', and TEMPORADA maps to LOCAÇÃO with operation TEMPORADA; any
                    // other sector adds no sector clause.
                    FiltroSetor = filtros.Setor;
                    if (FiltroSetor == "VENDA")
                        strSQL += " AND tbIMO.setor ='CORRETAGEM'";
                    if (FiltroSetor == "LOCAÇÃO")
                        strSQL += " AND tbIMO.setor ='LOCAÇÃO'";
                    if (FiltroSetor == "TEMPORADA")
                        strSQL += " AND tbIMO.setor ='LOCAÇÃO' AND (tbIMO.`OPERACAO`='TEMPORADA')";


                    // Text filters are added only when not blank and always pass through
                    // ProtegeTextoSql. Tipo, SubTipo, Categoria and endereco_numero must match
                    // exactly, Endereco and complemento may match anywhere in the text, and Bairro
                    // and Cidade match by prefix.
                    if (!string.IsNullOrWhiteSpace(filtros.Tipo))
                    {
                        strSQL += " AND `Tipo`='" + ProtegeTextoSql(filtros.Tipo) + "'";
                    }

                    if (!string.IsNullOrWhiteSpace(filtros.SubTipo))
                    {
                        strSQL += " AND `subtipo`='" + ProtegeTextoSql(filtros.SubTipo) + "'";
                    }

                    if (!string.IsNullOrWhiteSpace(filtros.Categoria))
                    {
                        strSQL += " AND `categoria`='" + ProtegeTextoSql(filtros.Categoria) + "'";
                    }

                    if (!string.IsNullOrWhiteSpace(filtros.Logradouro))
                    {
                        strSQL += " AND `Endereco` LIKE '%" + ProtegeTextoSql(filtros.Logradouro.Trim()) + "%'";
                    }

                    if (!string.IsNullOrWhiteSpace(filtros.endereco_numero))
                    {
                        strSQL += " AND `endereco_numero` = '" + ProtegeTextoSql(filtros.endereco_numero.Trim()) + "'";
                    }

                    if (!string.IsNullOrWhiteSpace(filtros.complemento))
                    {
                        strSQL += " AND `complemento` LIKE '%" + ProtegeTextoSql(filtros.complemento.Trim()) + "%'";
                    }

                    if (!string.IsNullOrWhiteSpace(filtros.Bairro))
                    {
                        strSQL += " AND `Bairro` LIKE '" + ProtegeTextoSql(filtros.Bairro.Trim()) + "%'";
                    }

                    if (!string.IsNullOrWhiteSpace(filtros.Cidade))
                    {
                        strSQL += " AND `Cidade` LIKE '" + ProtegeTextoSql(filtros.Cidade.Trim()) + "%'";
                    }

                    // A count of zero or less means no filter; a positive count must match
                    // exactly, so 2 adds `Numero Quartos`=2.
                    if (filtros.NumeroQuartos > 0)
                    {
                        strSQL += " AND `Numero Quartos`=" + filtros.NumeroQuartos.ToString();
                    }

                    if (filtros.NumeroSuites > 0)
                    {
                        strSQL += " AND `Numero Suites`=" + filtros.NumeroSuites.ToString();
                    }

                    if (filtros.NumeroSalas > 0)
                    {
                        strSQL += " AND `Numero Salas`=" + filtros.NumeroSalas.ToString();
                    }

                    if (filtros.NumeroBanheiros > 0)
                    {
                        strSQL += " AND `Numero Banheiros`=" + filtros.NumeroBanheiros.ToString();
                    }

                    if (filtros.NumeroVarandas > 0)
                    {
                        strSQL += " AND `Numero Varandas`=" + filtros.NumeroVarandas.ToString();
                    }

                    var mi = 0;
                    var mf = 0;
                    // int.TryParse leaves 0 when the text is not a whole number, so such a bound
                    // is treated as absent.
                    int.TryParse(filtros.MetragemFinal.ToString(), out mf);
                    int.TryParse(filtros.MetragemInicial.ToString(), out mi);
                    // Worked cases: 50 and 0 gives >=50, 0 and 200 gives <=200, 50 and 200 gives
                    // both limits, and 0 and 0 adds nothing.
                    if (mi > mf && mf == 0)
                    {
                        strSQL += " AND `area_total`>=" + mi.ToString() + "";
                    }
                    else if (mi < mf && mi == 0)
                    {
                        strSQL += " AND `area_total`<=" + mf.ToString() + "";
                    }
                    else if (mi > 0 && mf > 0)
                    {
                        strSQL += " AND `area_total`>=" + mi.ToString() + " AND `area_total`<=" + mf.ToString() + "";
                    }

                    var vi = 0;
                    var vf = 0;
                    // The same bound rules apply to `Valor Aluguel`; for example, 0 and 3000 adds
                    // `Valor Aluguel`<=3000.
                    int.TryParse(filtros.ValorImovelFinal.ToString(), out vf);
                    int.TryParse(filtros.ValorImovelInicial.ToString(), out vi);
                    if (vi > vf && vf == 0)
                    {
                        strSQL += " AND `Valor Aluguel`>=" + vi.ToString() + "";
                    }
                    else if (vi < vf && vi == 0)
                    {
                        strSQL += " AND `Valor Aluguel`<=" + vf.ToString() + "";
                    }
                    else if (vi > 0 && vf > 0)
                    {
                        strSQL += " AND `Valor Aluguel`>=" + vi.ToString() + " AND `Valor Aluguel`<=" + vf.ToString() + "";
                    }

                    // The typed code is matched against either Codigo or Codigo2.
                    if (!string.IsNullOrWhiteSpace(filtros.Codigo))
                    {
                        strSQL += " AND (tbIMO.Codigo = '"+ ProtegeTextoSql(filtros.Codigo.Trim()) + "' OR tbIMO.Codigo2 = '" + ProtegeTextoSql(filtros.Codigo.Trim()) + "')";
                    }

                    // The single opcionista1 value is matched against all four opcionista columns
                    // at once.
                    if (!string.IsNullOrWhiteSpace(filtros.opcionista1))
                    {
                        strSQL += " AND (`Opcionista1` = '" + ProtegeTextoSql(filtros.opcionista1.Trim()) + "'";
                        strSQL += " OR   `Opcionista2` = '" + ProtegeTextoSql(filtros.opcionista1.Trim()) + "'";
                        strSQL += " OR  `Opcionista3` = '" + ProtegeTextoSql(filtros.opcionista1.Trim()) + "'";
                        strSQL += " OR  `Opcionista4` = '" + ProtegeTextoSql(filtros.opcionista1.Trim()) + "')";
                    }


                    // The count subquery reuses the same conditions under the alias tbIMO2. Every
                    // returned row therefore carries the number of matches across all pages, not
                    // just the 100 on this page.
                    string SQLTotalRegistros = strSQL.Replace("tbIMO.", "tbIMO2.");

                    // PEGANDO 100 IMOVEIS
                    var SQL = "SELECT 'false' as Selecionado,tbIMO.`Codigo`,tbIMO.`id` as Id";
                    // EnderecoCompleto joins street, number, complement and neighbourhood, with
                    // null parts replaced by empty text, giving e.g. "Rua X, 10 apto 2 - Centro";
                    // the four opcionistas are joined with "/".
                    SQL += ",CONCAT_WS('',IFNULL(tbIMO.`ENDERECO`,''),', ',IFNULL(tbIMO.`endereco_numero`,''),' ',IFNULL(tbIMO.`complemento`,''),' - ',IFNULL(tbIMO.`bairro`,'')) As `EnderecoCompleto`,tbIMO.`Tipo`,tbIMO.`subtipo` as SubTipo,tbIMO.`categoria` as Categoria,tbIMO.`area_total`,CONCAT(IFNULL(tbIMO.`Opcionista1`,''),'/',IFNULL(tbIMO.`Opcionista2`,''),'/',IFNULL(tbIMO.`Opcionista3`,''),'/',IFNULL(tbIMO.`Opcionista4`,'')) As `opcionistas`,tbIMO.`area_interna`,tbIMO.`area_total`,tbIMO.`Operacao`,tbIMO.`Bairro`";
                    SQL += ",tbIMO.`Obs Diversas` as DescricaoImovel";
                    // ValorTotal adds rent, IPTU and condominium values, while ValorSemTaxas is
                    // the rent alone.
                    SQL += ",tbIMO.`Valor Aluguel` as ValorSemTaxas,tbIMO.`Valor Aluguel`+tbIMO.`Valor IPTU`+tbIMO.`Valor Condominio` as ValorTotal,tbIMO.`Valor IPTU` as ValorIptu,tbIMO.`Valor Condominio` as ValorCondominio";
                    // Null room counts come back as '0'. The Quarto Reversivel and dependencia
                    // flags become 'true' or 'false' depending on whether the first letter is 'S'.
                    SQL += ",if(ISNULL(tbIMO.`Numero Quartos`),'0',tbIMO.`Numero Quartos`) as NumeroQuartos,tbIMO.obs_numero_quartos as ObsNumeroQuartos";
                    SQL += ",if(ISNULL(tbIMO.`Numero Suites`),'0',tbIMO.`Numero Suites`) as NumeroSuites,tbIMO.obs_numero_suites as ObsNumeroSuites";
                    SQL += ",IF(MID(tbIMO.`Quarto Reversivel`,1,1) = 'S','true','false') as QuartoReversivel,tbIMO.`Obs Quarto Reversivel` as ObsNumeroQuartoReversivel";
                    SQL += ",IF(MID(tbIMO.`dependencia`,1,1) = 'S','true','false') as Dependencia,tbIMO.`obs_dependencia` as ObsDependencia";
                    SQL += ",if(ISNULL(tbIMO.`Numero Salas`),'0',tbIMO.`Numero Salas`) as NumeroSalas,tbIMO.`obs_numero_salas` as ObsNumeroSalas";
                    SQL += ",if(ISNULL(tbIMO.`Numero Banheiros`),'0',tbIMO.`Numero Banheiros`) as NumeroBanheiros,tbIMO.`obs_numero_banheiros` as ObsNumeroBanheiros";
                    SQL += ",if(ISNULL(tbIMO.`Numero Varandas`),'0',tbIMO.`Numero Varandas`) as NumeroVarandas,tbIMO.`obs_numero_varandas` as ObsNumeroVarandas";
                    // FotoPrincipal is the first non-deleted photo by ordem, or null when the
                    // property has none.
                    SQL += ",(SELECT CONCAT('" + FotosLaudosDiretorioURL + "',tbFoto.nome_foto) FROM foto_imoveis tbFoto WHERE tbFoto.excluido='N' and tbFoto.codigo_imovel = tbIMO.Codigo ORDER BY ordem LIMIT 1) as FotoPrincipal";
                    SQL += ",(Select count(tbIMO2.id) from imoveis_venda tbIMO2 where " + SQLTotalRegistros + ") as TotalRegistros";
                    SQL += " FROM `imoveis_venda` tbIMO ";
                    SQL += " WHERE " + strSQL;
                    // Sorting by id descending puts the newest records first and gives the pages a
                    // fixed order for LIMIT.
                    SQL += " ORDER BY id desc";

                    var QuantidadeRegistro = 100;
                    // The offset is 100 × page − 100, so page 1 gives 0 and page 3 gives 200,
                    // producing "LIMIT 200,100".
                    var limitSQLini = (QuantidadeRegistro * PaginaAtual) - QuantidadeRegistro;

                    SQL += " LIMIT " + limitSQLini + "," + QuantidadeRegistro + "";
                    //FIM PEGANDO 100 IMOVEIS

                    try
                    {
                        // A failure in the call or in deserialization lands in one of the catch
                        // blocks, which show an empty list and a total of zero.
                        var resultadojson = await FuncaoWebService.ConsultaGenericaWebService(SQL);

                        try
                        {

                            ItensListagemImoveis = JsonConvert.DeserializeObject<ObservableCollection<Imovel>>(resultadojson);
                            if (ItensListagemImoveis != null && ItensListagemImoveis.Count > 0)
                            {
                                listView.ItemsSource = ItensListagemImoveis;
                                // The total is read from the first row, since every row carries
                                // the same TotalRegistros; an empty result means zero.
                                TotalImoveis = ItensListagemImoveis[0].TotalRegistros;
                            }
                            else
                            {
                                listView.ItemsSource = Enumerable.Empty<Imovel>();
                                TotalImoveis = 0;
                            }

                            Double result = TotalImoveis / QuantidadeRegistro;
                            TotalPaginas = Math.Ceiling(result);
                            lblPaginas.Text = "Página " + PaginaAtual + " de " + TotalPaginas + "";
                            // Next and last are hidden on the final page and also when nothing
                            // matched, because 0 matches give 0 pages and page 1 >= 0. With 250
                            // matches, page 3 of 3 hides them.
                            if (PaginaAtual >= TotalPaginas)
                            {
                                btnProximo.IsVisible = false;
                                btnUltimo.IsVisible = false;
                            }
                            else
                            {
                                btnProximo.IsVisible = true;
                                btnUltimo.IsVisible = true;
                            }

                            // Previous and first are hidden on page 1, which keeps ClickAnterior
                            // from going below 1.
                            if (PaginaAtual <= 1)
                            {
                                btnAnterior.IsVisible = false;
                                btnPrimeiro.IsVisible = false;
                            }
                            else
                            {
                                btnAnterior.IsVisible = true;
                                btnPrimeiro.IsVisible = true;
                            }

                            // Must run after ItensListagemImoveis is replaced, because every new
                            // row arrives with Selecionado false from the query.
                            MarcaDesmarcaSelecaoLista("ATUALIZANDO LISTA");

                            if (ListaSelecionado.Count() > 0)
                                lblTotalGeral.Text = "Imóveis selecionados: " + ListaSelecionado.Count() + " de " + TotalImoveis;
                            else
                                lblTotalGeral.Text = "Total Imóveis listados: " + TotalImoveis;
                        }
                        catch (Exception)
                        {
                            listView.ItemsSource = Enumerable.Empty<Imovel>();
                            lblTotalGeral.Text = "Total Imóveis listados: 0";
                        }
                    }
                    catch (Exception)
                    {
                        listView.ItemsSource = Enumerable.Empty<Imovel>();
                        lblTotalGeral.Text = "Total Imóveis listados: 0";
                    }

                    // After a load, with or without results, the list popup is shown and the busy
                    // state is cleared.
                    popUpLista.IsVisible = true;
                    IsBusy = false;

                    break;

                case "N":

                    popUpLista.IsVisible = true;
                    IsBusy = false;

                    break;
            }

        }

        // ACIONANDO TELA DE FILTROS
        private async void OnClickFiltro(object sender, EventArgs e)
        {
            // The button stays disabled until the filter screen replies through MsgFiltrosImoveis,
            // so a second filter page is not pushed while one is open.
            btnFiltro.IsEnabled = false;
            var ImoveisFiltros = new ImoveisFiltros();
            await Navigation.PushModalAsync(ImoveisFiltros);
            IsBusy = false;
        }

        // OK FILTROS
        private void OnClickOkFiltro(object sender, EventArgs args)
        {
            // Reloads with the default flag, so the listing goes back to page 1.
            LoadListagemImoveis();
        }

        // CANCELA FILTROS
        private void OnClickCloseFiltro(object sender, EventArgs args)
        {

        }

        private void MostraFotosImovel(object sender, EventArgs e)
        {

        }

        // ADICIONA/REMOVE ITEM DA SELECAO 
        private void AdicionandoItem(object sender, CheckedChangedEventArgs e)
        {
            // The checkbox's BindingContext is the Imovel of its row.
            CheckBox checkBox = (CheckBox)sender;
            bool checkBoxState = e.Value;

            var contexto = checkBox.BindingContext;

            if (contexto != null)
            {
                // TRANSFORMA EM LIST AS INFORMACOES DO OBJETO JA SELECIONADO PARA SER ENVIADO A TELA DE LAUDOS
                Imovel ImovelSelecionado = contexto as Imovel;

                // Matching by Codigo keeps one entry per property even though reloaded rows are
                // new objects. Ticking a code already in the list adds nothing, and unticking
                // removes the stored instance.
                List<Imovel> itemSELECIONA = ListaSelecionado.Where(x => x.Codigo == ImovelSelecionado.Codigo).ToList();

                //Se selecionado adiciona na lista / caso contrario remove o item da lista
                if (checkBoxState)
                {
                    if (itemSELECIONA.Count == 0)
                    {
                        ListaSelecionado.Add(ImovelSelecionado);
                    }
                }
                else if (itemSELECIONA.Count > 0)
                {
                    ListaSelecionado.Remove(itemSELECIONA[0]);
                }

                // While anything is selected, the label reads like "Imóveis selecionados: 2 de
                // 250"; otherwise it shows the plain total.
                if (ListaSelecionado.Count() > 0)
                    lblTotalGeral.Text = "Imóveis selecionados: " + ListaSelecionado.Count() + " de " + TotalImoveis;
                else
                    lblTotalGeral.Text = "Total Imóveis listados: " + TotalImoveis;

                //PUBLICA MENSAGEM COM IMOVEIS SELECIONADOS
                MessagingCenter.Send<ObservableCollection<Imovel>>(ListaSelecionado, "MsgSelecaoImoveis");


            }

            // This is evaluated even when the row context was null, so the selection-actions panel
            // always follows the selection count.
            if (ListaSelecionado.Count == 0)
            {
                fraBotoesSelecionados.IsVisible = false;
            }
            else
            {
                fraBotoesSelecionados.IsVisible = true;
            }

        }

        /// <summary>
        /// Copies Selecionado from each kept selection onto the row with the same Codigo on the
        /// freshly loaded page. Selected codes that are not on this page are skipped.
        /// </summary>
        private void MarcaDesmarcaSelecaoLista(string tipo)
        {
            //AO ATUALIZAR NOVAMENTE A LISTA, O VALOR ANTERIOR ESTA SENDO PERDIDO, SENDO NECESSARIO MARCAR E DESMARCAR
            //PARA QUE ESTA ATUALIZADO AS SELECOES, MARCA DESMARCA
            foreach (var item in ListaSelecionado)
            {

                //AQUI REALIZA A CONSULTA NA LISTA E MARCA E DESMARCA O ITEM PARA FICAR ATUALIZADO JUNTO COM A LISTA
                var ImovelMarcaDesmarca = ItensListagemImoveis.Where(x => x.Codigo == item.Codigo).ToList();
                if (ImovelMarcaDesmarca.Count > 0)
                {
                    ImovelMarcaDesmarca[0].Selecionado = item.Selecionado;
                }
            }
        }

        private async void NovoLaudo(object sender, EventArgs e)
        {
            IsBusy = true;
            // Id 0 with "INCLUINDO" opens the form for a new record, whereas ClickItemImovel
            // passes the row Id with "VISUALIZANDO".
            var ImovelFormularioDados = new ImovelFormularioDados(0, "INCLUINDO");
            await Navigation.PushAsync(ImovelFormularioDados);
            IsBusy = false;
        }

        private void ClickAnterior(object sender, EventArgs e)
        {
            // Passing true keeps the decremented page instead of resetting it to 1.
            PaginaAtual = PaginaAtual - 1;
            LoadListagemImoveis(true);
        }
        private void ClickProximo(object sender, EventArgs e)
        {
            PaginaAtual = PaginaAtual + 1;
            LoadListagemImoveis(true);
        }
        private void ClickUltimo(object sender, EventArgs e)
        {
            // Jumps to the page count computed by the previous load.
            PaginaAtual = TotalPaginas;
            LoadListagemImoveis(true);
        }
        private void ClickPrimeira(object sender, EventArgs e)
        {
            // Calls without the paging flag, so the reload itself resets PaginaAtual to 1.
            LoadListagemImoveis();
        }

        private async void ClickItemImovel(object sender, SelectedItemChangedEventArgs e)
        {
            // the selection is cleared after each push (so the same property opens again), which
            // raises this event with no item
            if (e.SelectedItem == null) return;
            IsBusy = true;
            // The row's Id opens the property form in view mode.
            var ImovelFormularioDados = new ImovelFormularioDados((e.SelectedItem as Imovel).Id, "VISUALIZANDO");
            await Navigation.PushAsync(ImovelFormularioDados);
            listView.SelectedItem = null;
            IsBusy = false;
        }

        // AÇÕES DO 1 SUBMENU
        private async void OpcoesEscolhidaSubMenu1(object sender, EventArgs e)
        {
            // Each submenu button's BindingContext is one of the OpcoesDeMenu entries, and the
            // action is chosen by comparing its Titulo.
            var OpcaoSelecionadaCliente = (Xamarin.Forms.Button)sender;
            var OpcaoSelecionada = OpcaoSelecionadaCliente.BindingContext as OpcoesDeMenu;
            if (OpcaoSelecionada.Titulo == "Ficha Visita")
            {
                var ModalClienteFiltrosFormulario = new FichaVisitaFormularioDados();
                await Navigation.PushAsync(ModalClienteFiltrosFormulario);
            }
            else if (OpcaoSelecionada.Titulo == "Link por Email")
            {
                // The recipient list holds a single empty string, and the body is built inside
                // SendEmail from the selected properties.
                var emails = new List<string>();
                emails.Add("");
                await SendEmail("LINK DOS IMÓVEIS SELECIONADOS", "", emails, LinkFotosImovelSite, CampoParaComplementoLinkFotosSite, ListaSelecionado);
            }
            else if (OpcaoSelecionada.Titulo == "Link por WhatsApp")
            {
                // InputBox returns "OK", "CANCELAR" or the message of an exception thrown while
                // opening WhatsApp; only that last case is shown as an error.
                var retorno = await InputBox(Navigation, LinkFotosImovelSite, CampoParaComplementoLinkFotosSite, ListaSelecionado);
                if (retorno != "OK" && retorno != "CANCELAR")
                {
                    await DisplayAlert("Erro ao tentar abrir WHATSAPP", retorno, "OK");
                }
            }
            else if (OpcaoSelecionada.Titulo == "LIMPAR LISTA")
            {
                // Replaces the collection rather than clearing it, so the message carries the new
                // empty instance to subscribers. The reload then returns page 1 with every row
                // unticked.
                ListaSelecionado = new ObservableCollection<Imovel>();
                fraBotoesSelecionados.IsVisible = false;
                MessagingCenter.Send<ObservableCollection<Imovel>>(ListaSelecionado, "MsgSelecaoImoveis");
                LoadListagemImoveis();
            }

        }

        /// <summary>
        /// Builds a numbered list of links and opens the device's e-mail composer through
        /// Xamarin.Essentials. The corpo argument is replaced by that link text. Errors are shown
        /// as alerts and not rethrown, so the awaiting caller continues normally.
        /// </summary>
        public async Task SendEmail(string titulo, string corpo, List<string> emails, string ParteLinkSite, string ComplementoLinkSite, ObservableCollection<Imovel> EnviaSelecionados)
        {
            try
            {
                string MensagemLinks = "Segue link(s) abaixo para acesso ao site :\n\n";

                int x = 0;
                foreach (var i in EnviaSelecionados)
                {
                    x += 1;
                    if (ComplementoLinkSite == "Id")
                    {
                        // With two selected Ids, 12 and 15, the body lists "- Link 1: " and "-
                        // Link 2: " followed by the base text plus 12 and 15, each followed by a
                        // blank line.
                        MensagemLinks = MensagemLinks + "- Link " + x + ": " + ParteLinkSite + i.Id + "\n\n";
                    }
                    else
                    {
                        MensagemLinks = MensagemLinks + "- Link " + x + ": " + ParteLinkSite + i.Codigo + "\n\n";
                    }
                }

                corpo = MensagemLinks;

                var message = new EmailMessage
                {
                    Subject = titulo,
                    Body = corpo,
                    To = emails,
                };

                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException fbsEx)
            {
                // Email is not supported on this device
                await DisplayAlert("Falhou !!!", "O envio de E-mail não é suportado neste dispositivo." + fbsEx.Message, "OK");
            }
            catch (Exception ex)
            {
                // Some other exception occurred
                await DisplayAlert("Falhou !!!", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Builds a modal page in code with a phone Entry and an editable message prefilled with
        /// the same link list as SendEmail. It returns a task that completes only when OK or Cancel
        /// is tapped, and each handler closes the modal before setting the result.
        /// </summary>
        private static Task<string> InputBox(Xamarin.Forms.INavigation navigation, string ParteLinkSite, string ComplementoLinkSite, ObservableCollection<Imovel> EnviaSelecionados)
        {
            // The TaskCompletionSource turns the button callbacks into the task the caller awaits.
            var tcs = new TaskCompletionSource<string>();

            // titulo
            var lblTitulo = new Label { HorizontalOptions = LayoutOptions.Center, Text = "ENVIO DE LINK´S POR WHATSAPP", FontAttributes = FontAttributes.Bold };

            var txtInputTelefone = new Entry { Text = "" };
            txtInputTelefone.Placeholder = "Número Telefone (ex. 990009999)";
            txtInputTelefone.Keyboard = Keyboard.Telephone;

            // sub titulo
            var lblSubTitulo = new Label { Text = "Texto a ser enviado:" };

            // caixa de editar texto
            var txtInputTexto = new Editor();
            // Spellcheck and suggestions help while the user edits the prefilled message.
            txtInputTexto.Keyboard = Keyboard.Create(KeyboardFlags.Spellcheck | KeyboardFlags.Suggestions);

            txtInputTexto.HeightRequest = 250;
            txtInputTexto.BackgroundColor = Color.FromRgb(0, 0, 0);
            txtInputTexto.TextColor = Color.White;
            txtInputTexto.FontSize = 12;
            txtInputTexto.FontFamily = "Arial";

            // Same link format as SendEmail; the user can edit the text before sending.
            var MensagemLinks = "Segue link(s) abaixo para acesso ao site :\n\n";

            int x = 0;
            foreach (var i in EnviaSelecionados)
            {
                x += 1;
                if (ComplementoLinkSite == "Id")
                {
                    MensagemLinks = MensagemLinks + "- Link " + x + ": " + ParteLinkSite + i.Id + "\n\n";
                }
                else
                {
                    MensagemLinks = MensagemLinks + "- Link " + x + ": " + ParteLinkSite + i.Codigo + "\n\n";
                }
            }

            txtInputTexto.Text = MensagemLinks;


            // botoes OK / CANCELAR

            // botão OK
            var btnOk = new Button
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Text = "OK",
                WidthRequest = 100,
                BackgroundColor = Color.FromRgb(0.8, 0.8, 0.8),

            };
            btnOk.Clicked += async (s, ex) =>
            {

                string result = "OK";
                string strMensagem = txtInputTexto.Text;
                // Removes hyphens, parentheses and dots but keeps spaces. For example,
                // "99000-9999" becomes "990009999", which has 9 characters and gets "+5521",
                // giving "+5521990009999". "21990009999" has 11 characters and gets only "+55".
                string strFone = txtInputTelefone.Text.Replace("-", "");
                strFone = strFone.Replace("(", "");
                strFone = strFone.Replace(")", "");
                strFone = strFone.Replace(".", "");

                // An empty phone number is passed on unchanged as an empty string.
                if (strFone.Trim().Length > 0)
                {
                    if (strFone.Trim().Length <= 9)
                    {
                        strFone = "+5521" + strFone;
                    }
                    else
                    {
                        strFone = "+55" + strFone;
                    }
                }

                try
                {
                    // Any exception from Chat.Open becomes the result text, which the caller shows
                    // in an alert.
                    Chat.Open(strFone, strMensagem);
                }
                catch (Exception exx)
                {
                    result = exx.Message;
                }

                // The modal is closed before the result is set, so the caller's error alert
                // appears over the listing page.
                await navigation.PopModalAsync();
                tcs.SetResult(result);
            };


            // botão CANCELAR
            var btnCancel = new Button
            {
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Text = "Cancelar",
                WidthRequest = 100,
                BackgroundColor = Color.FromRgb(0.8, 0.8, 0.8)
            };
            // Cancel returns "CANCELAR", which the caller ignores without an alert.
            btnCancel.Clicked += async (s, ex) =>
            {
                await navigation.PopModalAsync();
                tcs.SetResult("CANCELAR");
            };


            var btns = new StackLayout { Orientation = StackOrientation.Horizontal, Children = { btnOk, btnCancel } };
            var stackTela = new StackLayout
            {
                Padding = new Thickness(0, 20, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Vertical,
                Children = { lblTitulo, txtInputTelefone, lblSubTitulo, txtInputTexto, btns }
            };

            var page = new ContentPage
            {
                Content = stackTela
            };

            // The push is not awaited: focus is requested and the task is returned at once, and
            // the caller's await ends only when a button handler sets the result.
            navigation.PushModalAsync(page);
            txtInputTelefone.Focus();
            return tcs.Task;

        }

    }
}
