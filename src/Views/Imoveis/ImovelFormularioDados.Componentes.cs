/*
 * Builds the property form page in code. Everything from the radio groups to the signature rows
 * sits in stkCampos. Losing focus on the CEP, the address parts from numero to quadra, or the
 * neighbourhood calls VerificaRepetido_Unfocused. The value, condomínio and IPTU fields are bound
 * OneWay and report edits through TextChanged and Unfocused handlers. The keys section is a set of
 * plain labels below the form.
 */
using System;
using Xamarin.Forms;
using CarouselView = PanCardView.CarouselView;
using Plugin.InputKit.Shared.Controls;
using RadioButton = Plugin.InputKit.Shared.Controls.RadioButton;

namespace ImoCorretor.Views.Imoveis
{
    public partial class ImovelFormularioDados : ContentPage
    {
        /// <summary>
        /// Light red and hidden at start.
        /// </summary>
        private Frame fraAvisoEndRepetido;
        /// <summary>
        /// Disabled from the start, so a tap on it cannot change its state.
        /// </summary>
        private CheckBox cheEditar;
        private Button btnEditar;
        private Button btnSalvar;
        private Button btnColar;
        private CarouselView carListaFotos;
        /// <summary>
        /// The VENDA button stores "CORRETAGEM"; LOCAÇÃO stores its own text.
        /// </summary>
        private RadioButtonGroupView optGrupoSetor;
        private RadioButtonGroupView optGrupoSituacao;
        private RadioButtonGroupView optGrupoTipoImovel;
        private RadioButtonGroupView optGrupoSubTipoImovel;
        private RadioButtonGroupView optGrupoCategoria;
        private Entry txtCep;
        private Entry txtLogradouro;
        private Entry txtBairro;
        private Entry txtCidade;
        private Entry txtEstado;
        /// <summary>
        /// Bound OneWay, so typed text is not written back to ValorSemTaxas by the binding.
        /// </summary>
        private Entry txtValor;
        private Entry txtCondominio;
        private Entry txtIptu;
        private Picker comOpcionista1;
        private Picker comOpcionista2;
        private Picker comOpcionista3;
        private Picker comOpcionista4;
        /// <summary>
        /// Owner heading, name, and the three phone entries with Focused and Unfocused handlers.
        /// </summary>
        private StackLayout stkProprietario;
        private Entry txtFixoResidencialProprietario;
        private Entry txtFixoComercialProprietario;
        private Entry txtCelularProprietario;
        private Label TxtNumeroPainel;
        private Label TxtLocalChaves;
        private Label TxtVisita;
        private Label TxtStatusChaves;
        /// <summary>
        /// Starts with the text "Data: ".
        /// </summary>
        private Label TxtDataUltimoMovimento;
        private Label TxtReponsavelUltimoMovimento;
        private Label TxtObservacoesChaves;
        private Button btnAutenticaConferencia;
        private Button btnAutenticaAprovacao;
        private Button btnAutenticaUltimaAtualizacao;

        /// <summary>
        /// Builds the page in code: the duplicate-address warning, the edit bar, the photos, then
        /// the report's fields (enabled while cheEditar is checked), each bound to the Imovel in
        /// BindingContext, and the keys' information.
        /// </summary>
        private void InitializeComponent()
        {
            var itemCancelar = new ToolbarItem { Text = "Cancelar" };
            itemCancelar.Clicked += (s, e) => CancelaPage();
            ToolbarItems.Add(itemCancelar);

            StackLayout stkRaiz = new StackLayout { Padding = new Thickness(10) };

            fraAvisoEndRepetido = new Frame
            {
                IsVisible = false,
                BackgroundColor = Color.FromHex("#FFCDD2"),
                CornerRadius = 10,
                HasShadow = false,
                Content = new Label { Text = "ATENÇÃO: ESTE ENDEREÇO JÁ ESTÁ CADASTRADO!", TextColor = Color.DarkRed, FontAttributes = FontAttributes.Bold }
            };
            stkRaiz.Children.Add(fraAvisoEndRepetido);

            StackLayout stkEdicao = new StackLayout { Orientation = StackOrientation.Horizontal };
            cheEditar = new CheckBox { IsEnabled = false };
            btnEditar = new Button { Text = "EDITAR" };
            btnEditar.Clicked += btnEditar_Clicked;
            btnSalvar = new Button { Text = "SALVAR" };
            btnSalvar.Clicked += btnSalvar_Clicked;
            btnColar = new Button { Text = "COLAR" };
            stkEdicao.Children.Add(cheEditar);
            stkEdicao.Children.Add(btnEditar);
            stkEdicao.Children.Add(btnSalvar);
            stkEdicao.Children.Add(btnColar);
            stkRaiz.Children.Add(stkEdicao);

            carListaFotos = new CarouselView { HeightRequest = 210, ItemTemplate = CriarTemplateFotos() };
            stkRaiz.Children.Add(carListaFotos);

            StackLayout stkCampos = new StackLayout();
            stkCampos.SetBinding(IsEnabledProperty, new Binding(nameof(CheckBox.IsChecked), source: cheEditar));

            optGrupoSetor = CriarGrupo("Setor", SelecaoSetor);
            optGrupoSetor.Focused += txtSetor_Focused;
            optGrupoSetor.Children.Add(new Label { Text = "SETOR", TextColor = Color.Blue, FontSize = 12 });
            optGrupoSetor.Children.Add(new RadioButton { Text = "VENDA", Value = "CORRETAGEM" });
            optGrupoSetor.Children.Add(new RadioButton { Text = "LOCAÇÃO", Value = "LOCAÇÃO" });
            optGrupoSituacao = CriarGrupo("Operacao", SelecaoSituacaoImovel);
            optGrupoTipoImovel = CriarGrupo("Tipo", SelecaoTipo);
            optGrupoSubTipoImovel = CriarGrupo("SubTipo", SelecaoSubTipo);
            optGrupoCategoria = CriarGrupo("Categoria", SelecaoCategoria);
            stkCampos.Children.Add(optGrupoSetor);
            stkCampos.Children.Add(optGrupoSituacao);
            stkCampos.Children.Add(optGrupoTipoImovel);
            stkCampos.Children.Add(optGrupoSubTipoImovel);
            stkCampos.Children.Add(optGrupoCategoria);
            var cheLancamento = new CheckBox { StyleId = "cheLancamento" };
            cheLancamento.SetBinding(CheckBox.IsCheckedProperty, "lancamento");
            stkCampos.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { new Label { Text = "LANÇAMENTO" }, cheLancamento } });

            txtCep = CriarCampo(stkCampos, "CEP", "Cep", Keyboard.Numeric);
            txtCep.Unfocused += txtCep_Unfocused;
            txtCep.Unfocused += VerificaRepetido_Unfocused;
            txtLogradouro = CriarCampo(stkCampos, "ENDEREÇO", "Logradouro");
            foreach (var parte in new[] { "numero", "bloco", "apto", "cobertura", "sala", "casa", "loja", "lote", "quadra" })
                CriarCampo(stkCampos, parte.ToUpper(), "endereco_" + parte).Unfocused += VerificaRepetido_Unfocused;
            CriarCampo(stkCampos, "COMPLEMENTO", "complemento");
            txtBairro = CriarCampo(stkCampos, "BAIRRO", "Bairro");
            txtBairro.Unfocused += VerificaRepetido_Unfocused;
            txtCidade = CriarCampo(stkCampos, "CIDADE", "Cidade");
            txtEstado = CriarCampo(stkCampos, "ESTADO", "Estado");
            CriarCampo(stkCampos, "QUARTOS", "NumeroQuartos", Keyboard.Numeric);

            txtValor = CriarCampo(stkCampos, "VALOR", "ValorSemTaxas", Keyboard.Numeric, BindingMode.OneWay);
            txtValor.TextChanged += OnFinancialTextChanged;
            txtValor.Unfocused += txtValor_Unfocused;
            txtCondominio = CriarCampo(stkCampos, "CONDOMÍNIO", "ValorCondominio", Keyboard.Numeric, BindingMode.OneWay);
            txtCondominio.TextChanged += OnFinancialTextChanged;
            txtCondominio.Unfocused += txtCondominio_Unfocused;
            txtIptu = CriarCampo(stkCampos, "IPTU", "ValorIptu", Keyboard.Numeric, BindingMode.OneWay);
            txtIptu.TextChanged += OnFinancialTextChanged;
            txtIptu.Unfocused += txtIptu_Unfocused;

            comOpcionista1 = CriarOpcionista(stkCampos, "OPCIONISTA 1", comOpcionista1_SelectedIndexChanged);
            comOpcionista2 = CriarOpcionista(stkCampos, "OPCIONISTA 2", comOpcionista2_SelectedIndexChanged);
            comOpcionista3 = CriarOpcionista(stkCampos, "OPCIONISTA 3", comOpcionista3_SelectedIndexChanged);
            comOpcionista4 = CriarOpcionista(stkCampos, "OPCIONISTA 4", comOpcionista4_SelectedIndexChanged);

            stkProprietario = new StackLayout();
            stkProprietario.Children.Add(new Label { Text = "PROPRIETÁRIO", TextColor = Color.Blue, FontSize = 12 });
            CriarCampo(stkProprietario, "NOME", "Proprietario");
            txtFixoResidencialProprietario = CriarCampo(stkProprietario, "TELEFONE RESIDENCIAL", "ProprietarioTelefoneResidencial", Keyboard.Telephone);
            txtFixoResidencialProprietario.Focused += txtFixoResidencialProprietario_Focused;
            txtFixoResidencialProprietario.Unfocused += txtFixoResidencialProprietario_Unfocused;
            txtFixoComercialProprietario = CriarCampo(stkProprietario, "TELEFONE COMERCIAL", "ProprietarioTelefoneComercial", Keyboard.Telephone);
            txtFixoComercialProprietario.Focused += txtFixoComercialProprietario_Focused;
            txtFixoComercialProprietario.Unfocused += txtFixoComercialProprietario_Unfocused;
            txtCelularProprietario = CriarCampo(stkProprietario, "CELULAR", "ProprietarioTelefoneCelular", Keyboard.Telephone);
            txtCelularProprietario.Focused += txtCelularProprietario_Focused;
            txtCelularProprietario.Unfocused += txtCelularProprietario_Unfocused;
            stkCampos.Children.Add(stkProprietario);

            btnAutenticaConferencia = CriarAssinatura(stkCampos, "CONFERÊNCIA", "conferido_por", "data_conferencia", btnAutenticaConferencia_Clicked);
            btnAutenticaAprovacao = CriarAssinatura(stkCampos, "APROVAÇÃO", "aprovado_por", "data_aprovacao", btnAutenticaAprovacao_Clicked);
            btnAutenticaUltimaAtualizacao = CriarAssinatura(stkCampos, "ATUALIZAÇÃO", "atualizado_por", "data_atualizacao", btnAutenticaUltimaAtualizacao_Clicked);
            stkRaiz.Children.Add(stkCampos);

            stkRaiz.Children.Add(new Label { Text = "CHAVES", TextColor = Color.Blue, FontSize = 12 });
            TxtNumeroPainel = new Label();
            TxtLocalChaves = new Label();
            TxtVisita = new Label();
            TxtStatusChaves = new Label();
            TxtDataUltimoMovimento = new Label { Text = "Data: " };
            TxtReponsavelUltimoMovimento = new Label();
            TxtObservacoesChaves = new Label();
            foreach (var rotulo in new[] { TxtNumeroPainel, TxtLocalChaves, TxtVisita, TxtStatusChaves, TxtDataUltimoMovimento, TxtReponsavelUltimoMovimento, TxtObservacoesChaves })
                stkRaiz.Children.Add(rotulo);

            Content = new ScrollView { Content = stkRaiz };
        }

        /// <summary>
        /// Adds no buttons or title and places the group nowhere, so the caller fills and positions
        /// it.
        /// </summary>
        private static RadioButtonGroupView CriarGrupo(string campo, EventHandler selecao)
        {
            var grupo = new RadioButtonGroupView();
            grupo.SetBinding(RadioButtonGroupView.SelectedItemProperty, campo, BindingMode.TwoWay);
            grupo.SelectedItemChanged += selecao;
            return grupo;
        }

        /// <summary>
        /// A null teclado falls back to Keyboard.Default. StyleId is the bound path. The label
        /// comes before the path, as in CriarCampo(stkCampos, "BAIRRO", "Bairro").
        /// </summary>
        private static Entry CriarCampo(StackLayout pai, string rotulo, string campo, Keyboard teclado = null, BindingMode modo = BindingMode.TwoWay)
        {
            var entrada = new Entry { StyleId = campo, Placeholder = rotulo, Keyboard = teclado ?? Keyboard.Default };
            entrada.SetBinding(Entry.TextProperty, campo, modo);
            pai.Children.Add(entrada);
            return entrada;
        }

        /// <summary>
        /// Each item is shown by its Nome, and the handler is attached before the picker is placed.
        /// </summary>
        private static Picker CriarOpcionista(StackLayout pai, string titulo, EventHandler escolha)
        {
            var seletor = new Picker { Title = titulo, ItemDisplayBinding = new Binding("Nome") };
            seletor.SelectedIndexChanged += escolha;
            pai.Children.Add(seletor);
            return seletor;
        }

        /// <summary>
        /// Puts the step button beside a label that joins two bound values. The format is the user,
        /// then the date as dd/MM/yyyy HH:mm.
        /// </summary>
        private static Button CriarAssinatura(StackLayout pai, string etapa, string usuario, string data, EventHandler autentica)
        {
            var botao = new Button { Text = etapa };
            botao.Clicked += autentica;
            var assinatura = new Label();
            assinatura.SetBinding(Label.TextProperty, new MultiBinding
            {
                Bindings = { new Binding(usuario), new Binding(data) },
                StringFormat = "{0} {1:dd/MM/yyyy HH:mm}"
            });
            pai.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { botao, assinatura } });
            return botao;
        }
    }
}
