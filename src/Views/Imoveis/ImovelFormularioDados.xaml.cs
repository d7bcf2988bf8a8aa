/*
 * Loads one property record from the imoveis_venda table through a web service and shows it on a
 * form page that starts read-only and can switch to editing. The constructor binds an empty
 * Imovel, fills the varCampos list that pairs column names with form names, and starts
 * CarregaLaudo without waiting for it. CarregaLaudo first awaits AtualizaUsuarios and then, in
 * view mode, AtualizaDados. AtualizaDados runs one large SELECT, takes the first deserialized row,
 * sets the opcionista pickers and key labels, and rebinds the page. SourceLaudoImovel and
 * ListaCorretores are the state these steps share, so ListaCorretores must be filled before
 * AtualizaDados runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Xamarin.Forms;
using ImoCorretor.Classes;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ImoCorretor.Views.Imoveis
{
    public partial class ImovelFormularioDados : ContentPage
    {
        /// <summary>
        /// Each entry pairs a column of imoveis_venda (NomeNoBanco) with the name used on the form
        /// (NomeNoForm). AdicionaCampos fills it once from the constructor.
        /// </summary>
        List<NomesCamposMysql> varCampos = new List<NomesCamposMysql>();
        /// <summary>
        /// The object the page binds to. It starts as an empty Imovel so bindings have a target
        /// while loading runs; AtualizaDados replaces it with the deserialized row and then
        /// rebinds.
        /// </summary>
        Imovel SourceLaudoImovel = new Imovel();
        /// <summary>
        /// AtualizaDados searches these users by exact Nome for opcionista1 to opcionista4. It must
        /// be non-null by then, which CarregaLaudo ensures by awaiting AtualizaUsuarios first.
        /// </summary>
        ObservableCollection<User> ListaCorretores;
        ObservableCollection<ImovelFoto> itenslistagemfotos;
        /// <summary>
        /// Placed straight into the WHERE clause of the SELECT in AtualizaDados; that query runs
        /// only in VISUALIZANDO mode.
        /// </summary>
        int varIdImovel;
        bool varImovelJaExiste;
        /// <summary>
        /// Stays empty when the app property is missing or holds null.
        /// </summary>
        string FotosLaudosDiretorioURL = "";

        /// <summary>
        /// The report form: Modo "INCLUINDO" (IdImovel 0) starts a new report ready to edit;
        /// "VISUALIZANDO" shows the report IdImovel read-only until Editar.
        /// </summary>
        public ImovelFormularioDados(int IdImovel, string Modo)
        {
            // Must run before anything that uses named controls such as btnSalvar, comOpcionista1
            // or TxtLocalChaves, because they stay null until the XAML is loaded.
            InitializeComponent();
            varIdImovel = IdImovel;
            // The Properties indexer throws KeyNotFoundException for a missing key, so the key is
            // checked first; the ?. and ?? then turn a stored null into an empty string.
            if (Application.Current.Properties.ContainsKey("FotosLaudosDiretorioURL"))
                FotosLaudosDiretorioURL = Application.Current.Properties["FotosLaudosDiretorioURL"]?.ToString() ?? "";
            // Binds the empty record so the XAML bindings resolve while the real data is still
            // loading.
            BindingContext = SourceLaudoImovel;
            AdicionaCampos();
            CarregaTipoSubtipoCategoria("TIPO");
            // CarregaLaudo is async void, so the constructor returns at its first await. Loading
            // finishes later, and its exceptions cannot be caught here.
            CarregaLaudo(Modo);
        }

        private async void CarregaLaudo(string Modo)
        {
            // Covers the whole load; both branches fall through to the reset at the end.
            IsBusy = true;
            // Awaited first because AtualizaDados matches the opcionista names against
            // ListaCorretores and would throw on a null list.
            await AtualizaUsuarios();
            // Ordinal comparison: every other Modo value, not only "INCLUINDO", takes the editing
            // branch.
            if (Modo == "VISUALIZANDO")
            {
                // Saving stays off until editing is turned on.
                btnSalvar.IsEnabled = false;
                // The steps below run whether this returns "ok" or "erro".
                await AtualizaDados();
                PermissoesParaVisualizarDados();
                await LoadListagemFotos();
                LoadInformacoesChaves();
            }
            else
            {
                // Reuses the Editar click handler so a new record opens directly in edit mode; the
                // page is passed as sender and the event args are empty.
                btnEditar_Clicked(this, EventArgs.Empty);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Lets non-async callers start VerificaEnderecoCadastrado. Being async void, it gives them
        /// no Task, so they cannot await the check or see its exceptions.
        /// </summary>
        private async void AguardaBuscaEnderecoRepetido()
        {
            await VerificaEnderecoCadastrado();
        }

        /// <summary>
        /// Appends entries in a fixed order and does not check for repeats, so setor, Obs Diversas
        /// and Data Cadastro each appear more than once. In most entries NomeNoForm is the alias
        /// AtualizaDados gives that column; for example, chaves_imovel is read back as LocalChaves.
        /// </summary>
        private void AdicionaCampos()
        {
            //Campos de venda
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "subtipo",
                NomeNoForm = "SubTipo",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "categoria",
                NomeNoForm = "Categoria",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "setor",
                NomeNoForm = "Setor",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Data Cadastro",
                NomeNoForm = "data_cadastro",
                NomeTabela = "imoveis_venda",
            });
            // These lowercase phone entries match the plain aliases telefone_residencia,
            // telefone_comercial and telefone_celular in the SELECT.
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "telefone residencia",
                NomeNoForm = "telefone_residencia",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "telefone comercial",
                NomeNoForm = "telefone_comercial",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "telefone celular",
                NomeNoForm = "telefone_celular",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "setor",
                NomeNoForm = "Setor",
                NomeTabela = "imoveis_venda",
            });
            // The SELECT returns Endereco under the alias Logradouro, which is the form name used
            // here.
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Endereco",
                NomeNoForm = "Logradouro",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "chaves_numero",
                NomeNoForm = "NumeroChaves",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "chaves_imovel",
                NomeNoForm = "LocalChaves",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "visita",
                NomeNoForm = "Visita",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Obs Diversas",
                NomeNoForm = "DescricaoImovel",
                NomeTabela = "imoveis_venda",
            });
            // ValorSemTaxas is the FORMAT-ed rent, so on the form it is text with two decimals,
            // not a raw number.
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Valor Aluguel",
                NomeNoForm = "ValorSemTaxas",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Valor IPTU",
                NomeNoForm = "ValorIptu",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Valor Condominio",
                NomeNoForm = "ValorCondominio",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Referencia Localizacao",
                NomeNoForm = "Localizacao",
                NomeTabela = "imoveis_venda",
            });

            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "nome_condominio",
                NomeNoForm = "NomeCondominio",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "nome_edificio",
                NomeNoForm = "NomeEdificio",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "contato",
                NomeNoForm = "ContatoCondominio",
                NomeTabela = "imoveis_venda",
            });

            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Conservacao Geral",
                NomeNoForm = "ConservacaoGeral",
                NomeTabela = "imoveis_venda",
            });

            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Numero Elevadores",
                NomeNoForm = "NumeroElevadores",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Numero Pavimentos",
                NomeNoForm = "NumeroPavimentos",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Numero Apto por Andar",
                NomeNoForm = "NumeroAptoAndar",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Numero Vagas",
                NomeNoForm = "NumeroVagas",
                NomeTabela = "imoveis_venda",
            });
            // The SELECT turns this column into 'true'/'false' text under the alias Habetese.
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Habte-se",
                NomeNoForm = "Habetese",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Centro Terreno",
                NomeNoForm = "CentroTerreno",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Play Ground",
                NomeNoForm = "PlayGround",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Salao Festa",
                NomeNoForm = "SalaoFesta",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Numero Quartos",
                NomeNoForm = "NumeroQuartos",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Quarto Reversivel",
                NomeNoForm = "QuartoReversivel",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Numero Suites",
                NomeNoForm = "NumeroSuites",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Numero Salas",
                NomeNoForm = "NumeroSalas",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Numero Banheiros",
                NomeNoForm = "NumeroBanheiros",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Numero Varandas",
                NomeNoForm = "NumeroVarandas",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Obs Diversas",
                NomeNoForm = "DescricaoImovel",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Condicoes de Venda",
                NomeNoForm = "ObservacoesCondicoesVenda",
                NomeTabela = "imoveis_venda",
            });
            // MySQL column names ignore case, so these capitalised entries name the same phone
            // columns as the lowercase ones above. They map to the Proprietario aliases, which
            // carry the normalized digits.
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Telefone Residencia",
                NomeNoForm = "ProprietarioTelefoneResidencial",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Telefone Celular",
                NomeNoForm = "ProprietarioTelefoneCelular",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Telefone Comercial",
                NomeNoForm = "ProprietarioTelefoneComercial",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "email",
                NomeNoForm = "ProprietarioEmail",
                NomeTabela = "imoveis_venda",
            });
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Obs Proprietario",
                NomeNoForm = "ObsProprietario",
                NomeTabela = "imoveis_venda",
            });
            // The second entry for Data Cadastro, here paired with the DataCadastro alias that the
            // SELECT produces.
            varCampos.Add(new NomesCamposMysql()
            {
                NomeNoBanco = "Data Cadastro",
                NomeNoForm = "DataCadastro",
                NomeTabela = "imoveis_venda",
            });
        
        }

        /// <summary>
        /// Returns "ok" after binding the first row. It returns "erro" when deserialization gives
        /// null or when any step inside the try throws; the web-service call sits outside the try,
        /// so its failures are not turned into "erro". Json.NET matches each column alias to an
        /// Imovel property by name and skips aliases with no matching property, so renaming an
        /// alias leaves that property at its default.
        /// </summary>
        private async Task<string> AtualizaDados()
        {
            var ws = new WebServiceWill();

            #region SQL

            // Selecionado is a constant 'false' column. IFNULL turns every missing address part
            // into '' so CONCAT_WS still builds the full address. For example, Rua A, number 10,
            // no complemento and bairro Centro give "Rua A, 10  - Centro", with two spaces where
            // the complemento would be. In opcionistas, X and Y with the last two NULL give
            // "X/Y//".
            string sql = "SELECT 'false' as Selecionado," +
            "tbIMO.`Codigo`," +
            "tbIMO.`id` as Id," +
            "tbIMO.`codigo2`," +
            "tbIMO.`site`," +
            "'SITE' as link_site," +
            "tbIMO.`destaque`," +
            "tbIMO.`site_superdestaque`," +
            "tbIMO.`zap`," +
            "tbIMO.`destaque_zap`," +
            "tbIMO.`super_destaque_zap`," +
            "tbIMO.`imovelweb`," +
            "tbIMO.`destaque_imovelweb`," +
            "tbIMO.`super_destaque_imovelweb`," +
            "tbIMO.`viva_real`," +
            "tbIMO.`viva_real_destaque`," +
            "tbIMO.`viva_real_superdestaque`," +
            "tbIMO.`globoonline`," +
            "tbIMO.`globoonline_destaque`," +
            "tbIMO.`globoonline_superdestaque`," +
            "tbIMO.`olx`," +
            "tbIMO.`olx_destaque`," +
            "tbIMO.`olx_superdestaque`," +
            "CONCAT_WS('',IFNULL(tbIMO.`ENDERECO`,''),', ',IFNULL(tbIMO.`endereco_numero`,''),' ',IFNULL(tbIMO.`complemento`,''),' - ',IFNULL(tbIMO.`bairro`,'')) As `EnderecoCompleto`," +
            "UPPER(tbIMO.`Tipo`) as Tipo," +
            "UPPER(tbIMO.`subtipo`) as SubTipo," +
            "UPPER(tbIMO.`categoria`) as Categoria," +
            "CONCAT(IFNULL(tbIMO.`Opcionista1`,''),'/',IFNULL(tbIMO.`Opcionista2`,''),'/',IFNULL(tbIMO.`Opcionista3`,''),'/',IFNULL(tbIMO.`Opcionista4`,'')) As `opcionistas`," +
            "tbIMO.`Operacao`," +
            "tbIMO.`fotos_anexo`," +
            "tbIMO.`proprietario`," +
            "tbIMO.`telefone residencia` as `telefone_residencia`," +
            "tbIMO.`telefone comercial` as `telefone_comercial`," +
            "tbIMO.`telefone celular` as `telefone_celular`," +
            "tbIMO.`email`," +
            "tbIMO.`setor` as Setor";
            // These extra columns are appended to the same SELECT list, each starting with a
            // comma.
            sql = sql + ",tbIMO.Endereco as Logradouro, tbIMO.endereco_numero, tbIMO.complemento, tbIMO.Cep,tbIMO.Bairro,tbIMO.Cidade, tbIMO.Estado";
            sql = sql + ",tbIMO.endereco_bloco,tbIMO.endereco_apto,tbIMO.endereco_cobertura,tbIMO.endereco_sala,tbIMO.endereco_casa,tbIMO.endereco_loja,tbIMO.endereco_lote,tbIMO.endereco_quadra,tbIMO.endereco_outras_info";
            sql = sql + ",tbIMO.`nome_condominio` as NomeCondominio,tbIMO.`nome_edificio` as NomeEdificio,tbIMO.`contato` as ContatoCondominio";
            sql = sql + ",tbIMO.`Referencia Localizacao` as Localizacao, tbIMO.gleba as Gleba";
            sql = sql + ",tbIMO.`Construtora`, tbIMO.Idade,tbIMO.Vista, tbIMO.Sol, tbIMO.Posicao, tbIMO.fachada, tbIMO.Pintura, tbIMO.`Conservacao Geral` as ConservacaoGeral";
            // This flag pattern repeats through the list: the result is 'true' only when the first
            // character is 'S'. Any other character, an empty string or NULL gives 'false',
            // because a NULL comparison is not true and IF takes the else branch. For example, 'S'
            // gives 'true' and 'N' gives 'false'. The result is text, not a MySQL boolean.
            sql = sql + ",if(MID(tbIMO.`Habte-se`,1,1)='S','true','false') as Habetese";
            sql = sql + ", if(MID(tbIMO.quadra_praia,1,1)='S','true','false') as quadra_praia";
            sql = sql + ",if(MID(tbIMO.`Churrasqueira`,1,1)='S','true','false') as Churrasqueira";
            sql = sql + ",if(MID(tbIMO.`predio_baixo`,1,1)='S','true','false') as predio_baixo";
            sql = sql + ",if(MID(tbIMO.`predio_alto`,1,1)='S','true','false') as predio_alto";
            sql = sql + ",if(MID(tbIMO.`Centro Terreno`,1,1)='S','true','false') as CentroTerreno";
            sql = sql + ",if(MID(tbIMO.`vaga_visitante`,1,1)='S','true','false') as vaga_visitante";
            sql = sql + ",if(MID(tbIMO.`esquina`,1,1)='S','true','false') as esquina";
            sql = sql + ",if(MID(tbIMO.`copa`,1,1)='S','true','false') as copa";
            sql = sql + ",if(MID(tbIMO.`portaria_24horas`,1,1)='S','true','false') as portaria_24horas";
            sql = sql + ",if(MID(tbIMO.`Play Ground`,1,1)='S','true','false') as PlayGround";
            sql = sql + ",if(MID(tbIMO.`Piscina`,1,1)='S','true','false') as Piscina";
            sql = sql + ",if(MID(tbIMO.`hidromassagem`,1,1)='S','true','false') as hidromassagem";
            sql = sql + ",if(MID(tbIMO.`frente_mar`,1,1)='S','true','false') as frente_mar";
            sql = sql + ",if(MID(tbIMO.`Salao Festa`,1,1)='S','true','false') as SalaoFesta";
            sql = sql + ",if(MID(tbIMO.`sala_ginastica`,1,1)='S','true','false') as sala_ginastica";
            sql = sql + ",if(MID(tbIMO.`quadra_esportes`,1,1)='S','true','false') as quadra_esportes";
            sql = sql + ",if(MID(tbIMO.`quadra_tenis`,1,1)='S','true','false') as quadra_tenis";
            sql = sql + ",if(MID(tbIMO.`quadra_squash`,1,1)='S','true','false') as quadra_squash";
            sql = sql + ",if(MID(tbIMO.`Sauna`,1,1)='S','true','false') as Sauna";
            sql = sql + ",if(MID(tbIMO.`salao_jogos`,1,1)='S','true','false') as salao_jogos";
            sql = sql + ",if(MID(tbIMO.`campo_futebol`,1,1)='S','true','false') as campo_futebol";
            sql = sql + ",if(MID(tbIMO.`em_construcao`,1,1)='S','true','false') as em_construcao";
            sql = sql + ",if(MID(tbIMO.`entrada_servico`,1,1)='S','true','false') as entrada_servico";
            sql = sql + ",if(MID(tbIMO.`entrada_social`,1,1)='S','true','false') as entrada_social";
            sql = sql + ",if(MID(tbIMO.`interfone`,1,1)='S','true','false') as interfone";
            sql = sql + ",if(MID(tbIMO.`portao_eletronico`,1,1)='S','true','false') as portao_eletronico";
            sql = sql + ",if(MID(tbIMO.`seguranca`,1,1)='S','true','false') as seguranca";
            sql = sql + ",if(MID(tbIMO.`circuito_tv_interno`,1,1)='S','true','false') as circuito_tv_interno";
            sql = sql + ",if(MID(tbIMO.`vestiario`,1,1)='S','true','false') as vestiario";
            sql = sql + ",if(MID(tbIMO.`children_care`,1,1)='S','true','false') as children_care";
            // Count columns replace NULL with '0' and keep other values unchanged, so NULL gives
            // '0' and 3 stays 3. The obs_ column next to each count is passed through as is.
            sql = sql + ",if(ISNULL(tbIMO.`Numero Elevadores`),'0',tbIMO.`Numero Elevadores`) as NumeroElevadores,tbIMO.`obs_numero_elevadores`";
            sql = sql + ",if(ISNULL(tbIMO.`Numero Pavimentos`),'0',tbIMO.`Numero Pavimentos`) as NumeroPavimentos,tbIMO.`obs_numero_pavimentos`";
            sql = sql + ",if(ISNULL(tbIMO.`Numero Apto por Andar`),'0',tbIMO.`Numero Apto por Andar`) as NumeroAptoAndar,tbIMO.`obs_apto_por_andar`";
            sql = sql + ",if(ISNULL(tbIMO.`Numero Vagas`),'0',tbIMO.`Numero Vagas`) as NumeroVagas,tbIMO.`obs_numero_vagas`";
            sql = sql + ",if(ISNULL(tbIMO.`Numero Quartos`),'0',tbIMO.`Numero Quartos`) as NumeroQuartos,tbIMO.obs_numero_quartos as ObsNumeroQuartos";
            sql = sql + ",tbIMO.`Obs Quarto Reversivel` as ObsNumeroQuartoReversivel";
            sql = sql + ",if(MID(tbIMO.`Quarto Reversivel`,1,1)='S','true','false') as QuartoReversivel";
            sql = sql + ",tbIMO.`obs_dependencia` as ObsDependencia";
            sql = sql + ",if(MID(tbIMO.`dependencia`,1,1)='S','true','false') as dependencia";
            sql = sql + ",if(ISNULL(tbIMO.`Numero Suites`),'0',tbIMO.`Numero Suites`) as NumeroSuites,tbIMO.obs_numero_suites as ObsNumeroSuites";
            sql = sql + ",if(ISNULL(tbIMO.`Numero Salas`),'0',tbIMO.`Numero Salas`) as NumeroSalas,tbIMO.`obs_numero_salas` as ObsNumeroSalas";
            sql = sql + ",if(ISNULL(tbIMO.`Numero Banheiros`),'0',tbIMO.`Numero Banheiros`) as NumeroBanheiros,tbIMO.`obs_numero_banheiros` as ObsNumeroBanheiros";
            sql = sql + ",if(ISNULL(tbIMO.`Numero Varandas`),'0',tbIMO.`Numero Varandas`) as NumeroVarandas,tbIMO.`obs_numero_varandas` as ObsNumeroVarandas";
            sql = sql + ",tbIMO.`obs_varandao` as ObsVarandao";
            sql = sql + ",if(MID(tbIMO.`varandao`,1,1)='S','true','false') as varandao";
            sql = sql + ",tbIMO.`andar` as Andar,tbIMO.`obs_andar` as ObsAndar";
            sql = sql + ",if(MID(tbIMO.`armario_embutido`,1,1)='S','true','false') as armario_embutido";
            sql = sql + ",if(MID(tbIMO.`armario_cozinha`,1,1)='S','true','false') as armario_cozinha";
            sql = sql + ",if(MID(tbIMO.`ar_condicionado_central`,1,1)='S','true','false') as ar_condicionado_central";
            sql = sql + ",if(MID(tbIMO.`andar_inteiro`,1,1)='S','true','false') as andar_inteiro";
            sql = sql + ",if(MID(tbIMO.`Usado`,1,1)='S','true','false') as Usado";
            sql = sql + ",if(MID(tbIMO.`geminada`,1,1)='S','true','false') as geminada";
            sql = sql + ",if(MID(tbIMO.`deposito_privativo`,1,1)='S','true','false') as deposito_privativo";
            sql = sql + ",if(MID(tbIMO.`closet`,1,1)='S','true','false') as closet";
            sql = sql + ",if(MID(tbIMO.`escritorio`,1,1)='S','true','false') as escritorio";
            sql = sql + ",if(MID(tbIMO.`despensa`,1,1)='S','true','false') as despensa";
            sql = sql + ",if(MID(tbIMO.`sala_almoco`,1,1)='S','true','false') as sala_almoco";
            sql = sql + ",if(MID(tbIMO.`quintal`,1,1)='S','true','false') as quintal";
            sql = sql + ",if(MID(tbIMO.`meio_andar`,1,1)='S','true','false') as meio_andar";
            sql = sql + ",if(MID(tbIMO.`lavabo`,1,1)='S','true','false') as lavabo";
            sql = sql + ",if(MID(tbIMO.`lareira`,1,1)='S','true','false') as lareira";
            sql = sql + ",if(MID(tbIMO.`sala_jantar`,1,1)='S','true','false') as sala_jantar";
            sql = sql + ",if(MID(tbIMO.`tv_cabo`,1,1)='S','true','false') as tv_cabo";
            sql = sql + ",if(MID(tbIMO.`jardim`,1,1)='S','true','false') as jardim";
            sql = sql + ",if(MID(tbIMO.`wc_empregada`,1,1)='S','true','false') as wc_empregada";
            sql = sql + ",if(MID(tbIMO.`repasse`,1,1)='S','true','false') as repasse";
            sql = sql + ",if(MID(tbIMO.`exclusividade`,1,1)='S','true','false') as exclusividade";
            sql = sql + ",if(MID(tbIMO.`lancamento`,1,1)='S','true','false') as lancamento";
            sql = sql + ",if(MID(tbIMO.`lamina`,1,1)='S','true','false') as lamina";
            sql = sql + ",if(MID(tbIMO.`telefone_no_imovel`,1,1)='S','true','false') as telefone_no_imovel";
            sql = sql + ",tbIMO.`area_total`,tbIMO.`area_interna`";
            sql = sql + ",tbIMO.`Obs Diversas` as DescricaoImovel";
            sql = sql + ",if(MID(tbIMO.`possui_divida`,1,1)='S','true','false') as possui_divida";
            sql = sql + ",tbIMO.`saldo_divida`";
            sql = sql + ",tbIMO.`valor_mensal_divida`";
            sql = sql + ",tbIMO.`qtd_parcelas_restantes_divida`";
            sql = sql + ",tbIMO.`ultima_parcela_divida`";
            sql = sql + ",if(MID(tbIMO.`permuta`,1,1)='S','true','false') as permuta";
            sql = sql + ",if(MID(tbIMO.`financiamento_bancario`,1,1)='S','true','false') as financiamento_bancario";
            sql = sql + ",tbIMO.`Condicoes de Venda` as ObservacoesCondicoesVenda";
            sql = sql + ",if(MID(tbIMO.`FGTS`,1,1)='S','true','false') as FGTS";
            sql = sql + ",if(MID(tbIMO.`seguro_fianca`,1,1)='S','true','false') as seguro_fianca";
            sql = sql + ",if(MID(tbIMO.`fiador`,1,1)='S','true','false') as fiador";
            sql = sql + ",if(MID(tbIMO.`deposito`,1,1)='S','true','false') as deposito";
            sql = sql + ",tbIMO.`obs_condicoes_locacao`";
            sql = sql + ",if(MID(tbIMO.`titulo_capitalizacao`,1,1)='S','true','false') as titulo_capitalizacao";
            sql = sql + ",tbIMO.`Proprietario`,tbIMO.`endereco_proprietario`";
            sql = sql + ",if(MID(tbIMO.`DadosProprietarioPrivado`,1,1)='S','true','false') as DadosProprietarioPrivado";
            // When the ApenasNumeros result has 5 to 9 characters, '21' is put in front; any other
            // length is returned unchanged. For example, "12345678" (8 characters) becomes
            // "2112345678", while an 11-character value stays as it is. The same rule applies to
            // the celular and comercial phones below.
            sql = sql + ",if (character_length(ApenasNumeros(tbIMO.`Telefone Residencia`)) >= 5 and character_length(ApenasNumeros(tbIMO.`Telefone Residencia`))<= 9, CONCAT('21', ApenasNumeros(tbIMO.`Telefone Residencia`)),ApenasNumeros(tbIMO.`Telefone Residencia`)) as ProprietarioTelefoneResidencial";
            sql = sql + ",if (character_length(ApenasNumeros(tbIMO.`Telefone Celular`)) >= 5 and character_length(ApenasNumeros(tbIMO.`Telefone Celular`))<= 9, CONCAT('21', ApenasNumeros(tbIMO.`Telefone Celular`)),ApenasNumeros(tbIMO.`Telefone Celular`)) as ProprietarioTelefoneCelular";
            sql = sql + ",if (character_length(ApenasNumeros(tbIMO.`Telefone Comercial`)) >= 5 and character_length(ApenasNumeros(tbIMO.`Telefone Comercial`))<= 9, CONCAT('21', ApenasNumeros(tbIMO.`Telefone Comercial`)),ApenasNumeros(tbIMO.`Telefone Comercial`)) as ProprietarioTelefoneComercial";
            sql = sql + ",tbIMO.`Obs Proprietario` as ObsProprietario";
            sql = sql + ",tbIMO.`email` as ProprietarioEmail";
            // The names are uppercased here, so the exact match against User.Nome in C# succeeds
            // only for users whose Nome is stored the same way.
            sql = sql + ",Upper(tbIMO.`opcionista1`) as opcionista1";
            sql = sql + ",Upper(tbIMO.`opcionista2`) as opcionista2";
            sql = sql + ",Upper(tbIMO.`opcionista3`) as opcionista3";
            sql = sql + ",Upper(tbIMO.`opcionista4`) as opcionista4";
            sql = sql + ",tbIMO.`Data Cadastro` as DataCadastro";
            sql = sql + ",tbIMO.`digitador`";
            sql = sql + ",tbIMO.`data_conferencia`";
            sql = sql + ",tbIMO.`conferido_por`";
            sql = sql + ",tbIMO.`data_aprovacao`";
            sql = sql + ",tbIMO.`aprovado_por`";
            sql = sql + ",tbIMO.`data_atualizacao`";
            sql = sql + ",tbIMO.`atualizado_por`";
            sql = sql + ",tbIMO.`chaves_numero`,tbIMO.`chaves_data_entrega`,tbIMO.`chaves_imovel` as LocalChaves,tbIMO.`visita` as Visita";
            // MySQL FORMAT(x,2) returns text with thousands separators and two decimals. For
            // example, 1500 rent, 100 IPTU and 400 condominio give ValorTotal "2,000.00". If any
            // of the three is NULL, the sum and ValorTotal are NULL.
            sql = sql + ",format(tbIMO.`Valor Aluguel`,2) as ValorSemTaxas,format(tbIMO.`Valor Aluguel`+tbIMO.`Valor IPTU`+tbIMO.`Valor Condominio`,2) as ValorTotal,format(tbIMO.`Valor IPTU`,2) as ValorIptu,format(tbIMO.`Valor Condominio`,2) as ValorCondominio";
            // varIdImovel is an int, so only digits are appended. An id with no matching row makes
            // the service return an empty result.
            sql = sql + " from imoveis_venda tbIMO where tbIMO.id=" + varIdImovel;
            #endregion

            //Consulta dados do Imovel
            var source = await ws.ConsultaGenericaWebService(sql);
            //Deserializa Source
            try
            {
                // JSON "null" gives a null collection. An empty array "[]" gives an empty
                // collection, and the [0] below then throws ArgumentOutOfRangeException, which the
                // catch turns into "erro". Text that is not JSON also ends in the catch.
                var SourceImoveis = JsonConvert.DeserializeObject<ObservableCollection<Imovel>>(source);

                if (SourceImoveis != null)
                {
                    // Only the first row is used; any further rows are ignored.
                    SourceLaudoImovel = SourceImoveis[0];
                    // The loaded record starts read-only; the Editar handler changes this.
                    SourceLaudoImovel.Editavel = false;
                    //usa para saber como inseri no site o imovel
                    if (SourceLaudoImovel.Operacao == "P/VENDA")
                    {
                        // When Operacao is neither value, Setor keeps what the query returned from
                        // the setor column.
                        SourceLaudoImovel.Setor = "CORRETAGEM";
                    }
                    else if (SourceLaudoImovel.Operacao == "P/ALUGUEL")
                    {
                        SourceLaudoImovel.Setor = "LOCAÇÃO";
                    }
                    // For example, Codigo 123 gives the title "REF.: 123".
                    Title = "REF.: " + SourceLaudoImovel.Codigo;
                    // Any Sol value outside these four exact strings, including null, becomes
                    // empty; the comparison is ordinal and case-sensitive.
                    if (SourceLaudoImovel.Sol != "MANHÃ" && SourceLaudoImovel.Sol != "TARDE" && SourceLaudoImovel.Sol != "MANHÃ E TARDE" && SourceLaudoImovel.Sol != "SEM SOL")
                    {
                        SourceLaudoImovel.Sol = "";
                    }

                    //Procura no list view de corretores de acordo com o opcionista
                    //opcionista1

                    var dado1 = ListaCorretores.Where(x => x.Nome == (SourceLaudoImovel.opcionista1 ?? "")).ToList();
                    var checaDado1 = new User();
                    // The Where above compares Nome with the uppercased opcionista1 by exact
                    // string equality; a null opcionista becomes "" and so only matches a user
                    // with an empty Nome. When several users share the name, the first one wins.
                    if (dado1.Count > 0)
                    {
                        checaDado1 = dado1[0];
                        comOpcionista1.SelectedItem = checaDado1;
                    }
                    else
                    {
                        // With no matching user, the picker falls back to its first item.
                        comOpcionista1.SelectedIndex = 0;
                    }
                    //opcionista2
                    var dado2 = ListaCorretores.Where(x => x.Nome == (SourceLaudoImovel.opcionista2 ?? "")).ToList();
                    var checaDado2 = new User();
                    if (dado2.Count > 0)
                    {
                        checaDado2 = dado2[0];
                        comOpcionista2.SelectedItem = checaDado2;
                    }
                    else
                    {
                        comOpcionista2.SelectedIndex = 0;
                    }
                    //opcionista3
                    var dado3 = ListaCorretores.Where(x => x.Nome == (SourceLaudoImovel.opcionista3 ?? "")).ToList();
                    var checaDado3 = new User();
                    if (dado3.Count > 0)
                    {
                        checaDado3 = dado3[0];
                        comOpcionista3.SelectedItem = checaDado3;
                    }
                    else
                    {
                        comOpcionista3.SelectedIndex = 0;
                    }
                    //opcionista4
                    var dado4 = ListaCorretores.Where(x => x.Nome == (SourceLaudoImovel.opcionista4 ?? "")).ToList();
                    var checaDado4 = new User();
                    if (dado4.Count > 0)
                    {
                        checaDado4 = dado4[0];
                        comOpcionista4.SelectedItem = checaDado4;
                    }
                    else
                    {
                        comOpcionista4.SelectedIndex = 0;
                    }

                    // Concatenating a null value adds nothing, so a missing LocalChaves shows only
                    // the label text.
                    TxtLocalChaves.Text ="Local das Chaves: " + SourceLaudoImovel.LocalChaves;
                    TxtNumeroPainel.Text = "Número Chave no Painel: " + SourceLaudoImovel.chaves_numero.ToString();
                    TxtVisita.Text = "Visita: " + SourceLaudoImovel.Visita;
                    
                    // Required because SourceLaudoImovel now refers to a new object; the page was
                    // still bound to the empty Imovel from the constructor.
                    BindingContext = SourceLaudoImovel;
                }
                else
                {
                    // Cleared here on failure; on success CarregaLaudo clears it after its
                    // remaining steps.
                    IsBusy = false;
                    return "erro";
                }
                return "ok";
            }
            catch (Exception)
            {
                IsBusy = false;
                return "erro";
            }
        }

        private async void CancelaPage()
        {
            // Sends the message "MsgFiltrosImoveis" with the string
            // "VoltandoImovelformularioDados" as sender. It reaches subscribers registered for
            // that message with a string sender, before the page is removed.
            MessagingCenter.Send("VoltandoImovelformularioDados", "MsgFiltrosImoveis");
            // Pops this page after the message has been sent.
            await Navigation.PopAsync();
        }

    }
}
