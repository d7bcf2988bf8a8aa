/*
 * Loads one property record by its code from a remote query service and fills the page, hiding the
 * owner section unless the logged-in user may see it. The constructor copies connection settings
 * and user permission flags from Application.Current.Properties and starts the load only when a
 * server setting is stored. LoadDadosImovel builds a SQL query whose column aliases match Imovel's
 * properties, posts it with the settings as form data, and deserializes the JSON rows. From the
 * first row it maps the CORRETAGEM sector to VENDA, then runs PermissoesParaVisualizarDados before
 * AtualizaDadosNoForm. Both steps read the shared imovel field, so they must run after it is
 * assigned.
 */
using ImoCorretor.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.OpenWhatsApp;

namespace ImoCorretor.Views.Imoveis
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImovelDetalhes : ContentPage
    {
        /// <summary>
        /// LoadDadosImovel assigns this field directly rather than through ItemImovel, so no change
        /// notification is raised when data arrives.
        /// </summary>
        private ObservableCollection<Imovel> itemimovel;
        public ObservableCollection<Imovel> ItemImovel { get { return itemimovel; } set { itemimovel = value; OnPropertyChanged("ItemImovel"); } }

        private ObservableCollection<ImovelFoto> itenslistagemfotos;
        public ObservableCollection<ImovelFoto> ItensListagemFotos { get { return itenslistagemfotos; } set { itenslistagemfotos = value; OnPropertyChanged("ItensListagemFotos"); } }

        /// <summary>
        /// Starts as an empty Imovel. It is replaced by the first returned row, or set to null when
        /// the response body deserializes to null.
        /// </summary>
        public Imovel imovel = new Imovel();

        /// <summary>
        /// These connection settings are not used locally. They are sent as form fields with every
        /// query in LoadDadosImovel.
        /// </summary>
        public string Host = "";
        public string User = "";
        public string Pass = "";
        public string Database = "";
        public string UsuarioLogadoSetoresAcesso = "";
        /// <summary>
        /// "S" enables the matching rule in PermissoesParaVisualizarDados. Any other value,
        /// including the "" that a null stored value becomes, counts as no.
        /// </summary>
        public string UsuarioPoderVerProprietarioTodosImoveis = "N";
        public string UsuarioVerProprietario = "N";
        public string FotosLaudosDiretorioURL = "";
        public string CorretorSelecionadoNoFiltro = "TODOS";

        /// <summary>
        /// Login name that PermissoesParaVisualizarDados compares against the four opcionista
        /// fields of the loaded property.
        /// </summary>
        public string NomeUsuario = "";
        public string UsuarioPerfilImovel = "AVULSO";

        public ImovelDetalhes(string VarCodigoImovel)
        {
            InitializeComponent();

            // Only the presence of "ServerMysql" is checked. The other keys are read by indexer
            // and are expected to be stored together with it.
            if (Application.Current.Properties.ContainsKey("ServerMysql"))
            {
                Host = Application.Current.Properties["ServerMysql"]?.ToString() ?? "";
                User = Application.Current.Properties["UserMysql"]?.ToString() ?? "";
                Pass = Application.Current.Properties["PassMysql"]?.ToString() ?? "";
                Database = Application.Current.Properties["DatabaseMysql"].ToString() ?? "";
                UsuarioLogadoSetoresAcesso = Application.Current.Properties["UsuarioLogadoSetoresAcesso"]?.ToString() ?? "";
                FotosLaudosDiretorioURL = Application.Current.Properties["FotosLaudosDiretorioURL"]?.ToString() ?? "";
                UsuarioVerProprietario = Application.Current.Properties["UsuarioVerProprietario"]?.ToString() ?? "";
                UsuarioPoderVerProprietarioTodosImoveis = Application.Current.Properties["PoderVerProprietarioTodosImoveis"]?.ToString() ?? "";
                NomeUsuario = Application.Current.Properties["Login"]?.ToString() ?? "";

                UsuarioPerfilImovel = Application.Current.Properties["UsuarioPerfilImovel"]?.ToString() ?? "";

                // LoadDadosImovel is async void, so the constructor returns before the data
                // arrives. Its failures surface as alerts, not as exceptions here.
                LoadDadosImovel(VarCodigoImovel);
            }
        }

        #region "Processamento"
        public async void LoadDadosImovel(string VarCodigoImovel)
        {
            // Keeps only rows that are not marked EXCLUIDO, whose aprovado_por is neither empty
            // nor NULL, and whose Codigo equals the @codigo parameter that the service binds.
            string WhereStatement = "tbIMO.`Operacao`<>'EXCLUIDO'";
            WhereStatement += " AND (tbIMO.`aprovado_por`<>'' and not tbIMO.`aprovado_por` is null)";
            WhereStatement += " AND tbIMO.Codigo = @codigo";

            // Reuses the same filter on the tbIMO2 alias for the count subquery. Because the
            // Replace also rewrites "tbIMO.Codigo", TotalRegistros counts the approved rows
            // sharing this code.
            string WhereStatement2 = WhereStatement.Replace("tbIMO.", "tbIMO2.");

            // Aliases match Imovel property names for deserialization. Flag columns test only the
            // first character: 'Sim' yields 'true', while 'Nao' or NULL yields 'false'. IFNULL
            // keeps the address whole, so 'Rua A', '10', NULL, 'Centro' gives "Rua A, 10  -
            // Centro". Opcionistas are joined with '/', for example "A/B//".
            string strQuery = "SELECT 'false' as Selecionado,tbIMO.`Codigo`,tbIMO.`id` as Id,tbIMO.`codigo2`,tbIMO.`site`,'SITE' as link_site,tbIMO.`destaque`,tbIMO.`site_superdestaque`,tbIMO.`zap`,tbIMO.`destaque_zap`,tbIMO.`super_destaque_zap`,tbIMO.`imovelweb`,tbIMO.`destaque_imovelweb`,tbIMO.`super_destaque_imovelweb`,tbIMO.`viva_real`,tbIMO.`viva_real_destaque`,tbIMO.`viva_real_superdestaque`,tbIMO.`globoonline`,tbIMO.`globoonline_destaque`,tbIMO.`globoonline_superdestaque`,tbIMO.`olx`,tbIMO.`olx_destaque`,tbIMO.`olx_superdestaque`,IF(MID(tbIMO.`exclusividade`,1,1) = 'S','true','false') as exclusividade,CONCAT_WS('',IFNULL(tbIMO.`ENDERECO`,''),', ',IFNULL(tbIMO.`endereco_numero`,''),' ',IFNULL(tbIMO.`complemento`,''),' - ',IFNULL(tbIMO.`bairro`,'')) As `EnderecoCompleto`,tbIMO.`Tipo`,tbIMO.`subtipo` as SubTipo,tbIMO.`categoria` as Categoria,tbIMO.`area_total`,CONCAT(IFNULL(tbIMO.`Opcionista1`,''),'/',IFNULL(tbIMO.`Opcionista2`,''),'/',IFNULL(tbIMO.`Opcionista3`,''),'/',IFNULL(tbIMO.`Opcionista4`,'')) As `opcionistas`,tbIMO.`area_interna`,tbIMO.`area_total`,tbIMO.`Operacao`,tbIMO.`Bairro`,tbIMO.`data_atualizacao`,tbIMO.`Data Cadastro` as data_cadastro,tbIMO.`fotos_anexo`,tbIMO.`proprietario`,tbIMO.`telefone residencia` as `telefone_residencia`,tbIMO.`telefone comercial` as `telefone_comercial`,tbIMO.`telefone celular` as `telefone_celular`,tbIMO.`email`,tbIMO.`setor` as Setor";


            strQuery += ",tbIMO.`chaves_numero` as NumeroChaves,tbIMO.`chaves_data_entrega`,tbIMO.`chaves_imovel` as LocalChaves,tbIMO.`visita` as Visita";
            strQuery += ",tbIMO.`Obs Diversas` as DescricaoImovel";
            // ValorTotal is rent plus IPTU plus condominium, for example 2000+300+500 = 2800. If
            // any of the three is NULL, MySQL makes the whole sum NULL.
            strQuery += ",tbIMO.`Valor Aluguel` as ValorSemTaxas,tbIMO.`Valor Aluguel`+tbIMO.`Valor IPTU`+tbIMO.`Valor Condominio` as ValorTotal,tbIMO.`Valor IPTU` as ValorIptu,tbIMO.`Valor Condominio` as ValorCondominio";
            // NULL room counts come back as '0' rather than NULL, so the numeric fields always
            // receive a value.
            strQuery += ",if(ISNULL(tbIMO.`Numero Quartos`),'0',tbIMO.`Numero Quartos`) as NumeroQuartos,tbIMO.obs_numero_quartos as ObsNumeroQuartos";
            strQuery += ",if(ISNULL(tbIMO.`Numero Suites`),'0',tbIMO.`Numero Suites`) as NumeroSuites,tbIMO.obs_numero_suites as ObsNumeroSuites";


            strQuery += ",IF(MID(tbIMO.`Quarto Reversivel`,1,1) = 'S','true','false') as QuartoReversivel,tbIMO.`Obs Quarto Reversivel` as ObsNumeroQuartoReversivel";


            strQuery += ",IF(MID(tbIMO.`dependencia`,1,1) = 'S','true','false') as Dependencia,tbIMO.`obs_dependencia` as ObsDependencia";
            strQuery += ",if(ISNULL(tbIMO.`Numero Salas`),'0',tbIMO.`Numero Salas`) as NumeroSalas,tbIMO.`obs_numero_salas` as ObsNumeroSalas";
            strQuery += ",if(ISNULL(tbIMO.`Numero Banheiros`),'0',tbIMO.`Numero Banheiros`) as NumeroBanheiros,tbIMO.`obs_numero_banheiros` as ObsNumeroBanheiros";
            strQuery += ",if(ISNULL(tbIMO.`Numero Varandas`),'0',tbIMO.`Numero Varandas`) as NumeroVarandas,tbIMO.`obs_numero_varandas` as ObsNumeroVarandas";


            strQuery += ",IF(MID(tbIMO.`varandao`,1,1) = 'S','true','false') as Varandao,tbIMO.`obs_varandao` as ObsVarandao";

            strQuery += ",tbIMO.`andar` as Andar,tbIMO.`obs_andar` as ObsAndar";
            strQuery += ",if(ISNULL(tbIMO.`Numero Vagas`),'0',tbIMO.`Numero Vagas`) as NumeroVagas,IF(MID(tbIMO.`Piscina`,1,1) = 'S','true','false') as Piscina,IF(MID(tbIMO.`Sauna`,1,1) = 'S','true','false') as Sauna,IF(MID(tbIMO.`Salao Festa`,1,1) = 'S','true','false') as SalaoFesta,IF(MID(tbIMO.`seguranca`,1,1) = 'S','true','false') as Seguranca";

            strQuery += ",IF(MID(tbIMO.`permuta`,1,1) = 'S','true','false') as AceitaPermuta";
            strQuery += ",IF(MID(tbIMO.`financiamento_bancario`,1,1) = 'S','true','false') as FinanciamentoBancario";
            strQuery += ",IF(MID(tbIMO.`FGTS`,1,1) = 'S','true','false') as Fgts,tbIMO.`Condicoes de Venda` as ObservacoesCondicoesVenda";

            strQuery += ",IF(MID(tbIMO.`seguro_fianca`,1,1) = 'S','true','false') as SeguroFianca";
            strQuery += ",IF(MID(tbIMO.`fiador`,1,1) = 'S','true','false') as Fiador";
            strQuery += ",IF(MID(tbIMO.`deposito`,1,1) = 'S','true','false') as Deposito";
            strQuery += ",IF(MID(tbIMO.`titulo_capitalizacao`,1,1) = 'S','true','false') as TituloCapitalizacao,tbIMO.`obs_condicoes_locacao` as obs_condicoes_locacao";

            strQuery += ",IF(MID(tbIMO.`possui_divida`,1,1) = 'S','true','false') as PossuiDivida";
            strQuery += ",tbIMO.`saldo_divida` as saldo_divida";
            strQuery += ",tbIMO.`valor_mensal_divida` as valor_mensal_divida";
            strQuery += ",tbIMO.`qtd_parcelas_restantes_divida` as qtd_parcelas_restantes_divida";
            strQuery += ",tbIMO.`ultima_parcela_divida` as ultima_parcela_divida";

            // Owner contact columns are repeated under aliases; whether they are displayed is
            // decided later by PermissoesParaVisualizarDados.
            strQuery += ",tbIMO.`Proprietario` as ProprietarioNome";
            strQuery += ",tbIMO.`Telefone Residencia` as ProprietarioTelefoneResidencial";
            strQuery += ",tbIMO.`Telefone Celular` as ProprietarioTelefoneCelular";
            strQuery += ",tbIMO.`Telefone Comercial` as ProprietarioTelefoneComercial";
            strQuery += ",tbIMO.`email` as ProprietarioEmail";

            strQuery += ",tbIMO.`opcionista1` as Opcionista1";
            strQuery += ",tbIMO.`opcionista2` as Opcionista2";
            strQuery += ",tbIMO.`opcionista3` as Opcionista3";
            strQuery += ",tbIMO.`opcionista4` as Opcionista4";

            strQuery += ",tbIMO.`area_total` as MetragemTotal";
            strQuery += ",tbIMO.`nome_condominio` as NomeCondominio,tbIMO.`nome_edificio` as NomeEdificio,tbIMO.`contato` as ContatoCondominio";
            strQuery += ",tbIMO.`Referencia Localizacao` as Localizacao, tbIMO.gleba as Gleba";


            // Main photo URL: the @url parameter (FotosLaudosDiretorioURL) prefixed to the
            // lowest-ordem photo name. It is NULL when the property has no photos.
            strQuery += ",(SELECT CONCAT(@url,tbFoto.nome_foto) FROM foto_imoveis tbFoto WHERE tbFoto.codigo_imovel = tbIMO.Codigo ORDER BY ordem LIMIT 1) as FotoPrincipal";
            strQuery += ",(Select count(tbIMO2.id) from imoveis_venda tbIMO2 where " + WhereStatement2 + ") as TotalRegistros";
            strQuery += " FROM `imoveis_venda` tbIMO ";
            strQuery += " WHERE " + WhereStatement;
            strQuery += " ORDER BY id desc";

            List<KeyValuePair<string, string>> postData = new List<KeyValuePair<string, string>>();
            postData.Add(new KeyValuePair<string, string>("Host", (Host ?? "")));
            postData.Add(new KeyValuePair<string, string>("User", (User ?? "")));
            postData.Add(new KeyValuePair<string, string>("Database", (Database ?? "")));
            postData.Add(new KeyValuePair<string, string>("Pass", (Pass ?? "")));
            postData.Add(new KeyValuePair<string, string>("TipoConsulta", "Generica"));
            postData.Add(new KeyValuePair<string, string>("Query", strQuery));
            // Parameters travel as one JSON object. A null code is sent as "", which matches no
            // Codigo unless a row has an empty code.
            postData.Add(new KeyValuePair<string, string>("Parametros", JsonConvert.SerializeObject(new Dictionary<string, object> { { "codigo", VarCodigoImovel ?? "" }, { "url", FotosLaudosDiretorioURL } })));

            try
            {
                using HttpClient httpClient = new HttpClient();
                httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                var content = new FormUrlEncodedContent(postData);
                // The whole query, credentials and parameters are posted as URL-encoded form
                // fields to the service endpoint.
                using var response = await httpClient.PostAsync(EnderecosServico.WebService + "ConsultasGenericas.php", content);
                if (response.IsSuccessStatusCode)
                {
                    var json = response.Content.ReadAsStringAsync().Result;
                    // The body is expected to be a JSON array of row objects keyed by the query
                    // aliases.
                    itemimovel = JsonConvert.DeserializeObject<ObservableCollection<Imovel>>(json);

                    if (itemimovel != null)
                    {
                        // An empty array gives a fresh Imovel whose Codigo is null, which makes
                        // the next check skip all page updates.
                        imovel = itemimovel.FirstOrDefault() ?? new Imovel();

                        // A null Codigo means no approved row matched, and the page is left as
                        // initialized.
                        if (imovel.Codigo != null)
                        {
                            // Comparison is case-insensitive via ToUpper, so "corretagem" is also
                            // relabelled as VENDA.
                            if (imovel.Setor.ToUpper() == "CORRETAGEM")
                            {
                                imovel.Setor = "VENDA";
                            }

                            // Runs before AtualizaDadosNoForm; both work on the same imovel
                            // instance.
                            PermissoesParaVisualizarDados();

                            AtualizaDadosNoForm();
                        }

                    }
                    else
                    {
                        // Reached when the body deserializes to null, for example a literal
                        // "null".
                        imovel = null;
                    }
                }
                else
                {
                    // A non-success status shows the raw response body as the alert text.
                    await DisplayAlert("PROBLEMA COM WEBSERVICE", await response.Content.ReadAsStringAsync(), "OK");
                }
            }
            catch (Exception ex)
            {
                // Any exception from the request, parsing or page updates ends here as an alert
                // and is not rethrown.
                await DisplayAlert("Falhou !!!", ex.Message, "OK");
            }
        }
        /// <summary>
        /// Shows the owner frame only when UsuarioVerProprietario is "S" and either the login
        /// matches one of the four opcionistas or PoderVerProprietarioTodosImoveis is "S". Matching
        /// trims both sides and ignores case, so login " abc " matches opcionista2 "ABC". A null
        /// opcionista gives null through ?. and never equals the trimmed login. The else-if chain
        /// stops at the first match. The all-properties flag is applied afterwards and overrides a
        /// failed match.
        /// </summary>
        public void PermissoesParaVisualizarDados()
        {
            if(UsuarioVerProprietario == "S")
            {
                bool ExibirDados = false;

                if (NomeUsuario.Trim().ToUpper() == imovel.opcionista1?.Trim().ToUpper())
                {
                    ExibirDados = true;
                }
                else if (NomeUsuario.Trim().ToUpper() == imovel.opcionista2?.Trim().ToUpper())
                {
                    ExibirDados = true;
                }
                else if (NomeUsuario.Trim().ToUpper() == imovel.opcionista3?.Trim().ToUpper())
                {
                    ExibirDados = true;
                }
                else if (NomeUsuario.Trim().ToUpper() == imovel.opcionista4?.Trim().ToUpper())
                {
                    ExibirDados = true;
                }

                if (UsuarioPoderVerProprietarioTodosImoveis == "S")
                {
                    ExibirDados = true;
                }

                if (ExibirDados == true)
                {
                    FraProprietario.IsVisible = true;
                }
                else
                {
                    FraProprietario.IsVisible = false;
                }
            }
            else
            {
                // Without the base flag, the frame is hidden even when the all-properties flag is
                // "S".
                FraProprietario.IsVisible = false;
            }
        }
        #endregion
    }
}
