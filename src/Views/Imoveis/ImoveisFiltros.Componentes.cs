/*
 * Builds the property filter page in code as one scrolling stack. Each control is appended in
 * creation order and bound two-way by path. Radio groups carry buttons whose Value equals their
 * text. The type, sub-type and category groups are created with no buttons. The area and value
 * entries and the agent picker also report changes through TextChanged and SelectedIndexChanged
 * handlers.
 */
using System;
using Xamarin.Forms;
using Plugin.InputKit.Shared.Controls;
using RadioButton = Plugin.InputKit.Shared.Controls.RadioButton;

namespace ImoCorretor.Views.Imoveis
{
    public partial class ImoveisFiltros : ContentPage
    {
        private RadioButtonGroupView optGrupoSetor;
        private RadioButtonGroupView optGrupoSituacao;
        /// <summary>
        /// Created with no title and no options.
        /// </summary>
        private RadioButtonGroupView optGrupoTipoImovel;
        private RadioButtonGroupView optGrupoSubTipoImovel;
        private RadioButtonGroupView optGrupoCategoria;
        private Label LblFiltroMetragem;
        private Entry TxtFiltroMetragemInicial;
        private Entry TxtFiltroMetragemFinal;
        private Label LblFiltroValor;
        private Entry TxtFiltroValorInicial;
        private Entry TxtFiltroValorFinal;
        /// <summary>
        /// Shows each item's Nome.
        /// </summary>
        private Picker comOpcionista1;

        /// <summary>
        /// Builds the filter in code, every field bound to the FiltrosParaLaudos in BindingContext:
        /// sector and situation, the type, sub-type and category groups, the address, the counts,
        /// the area and value ranges and the agent; then OK, LIMPAR and CANCELAR.
        /// </summary>
        private void InitializeComponent()
        {
            Title = "FILTROS";
            StackLayout stkRaiz = new StackLayout { Padding = new Thickness(10) };

            optGrupoSetor = CriarGrupo(stkRaiz, "Setor", SelecaoSetor, "SETOR", "VENDA", "LOCAÇÃO", "TEMPORADA");
            optGrupoSituacao = CriarGrupo(stkRaiz, "Operacao", null, "SITUAÇÃO", "DISPONÍVEIS", "INDISPONÍVEIS", "PARA APROVAR", "TODOS");
            optGrupoTipoImovel = CriarGrupo(stkRaiz, "Tipo", SelecaoFiltroTipo, null);
            optGrupoSubTipoImovel = CriarGrupo(stkRaiz, "SubTipo", SelecaoFiltroSubTipo, null);
            optGrupoCategoria = CriarGrupo(stkRaiz, "Categoria", SelecaoFiltroCategoria, null);

            foreach (var (campo, rotulo) in new[] { ("Codigo", "CÓDIGO"), ("Logradouro", "ENDEREÇO"), ("endereco_numero", "NÚMERO"), ("complemento", "COMPLEMENTO"),
                ("Bairro", "BAIRRO"), ("Cidade", "CIDADE"), ("NumeroQuartos", "QUARTOS"), ("NumeroSuites", "SUÍTES"), ("NumeroSalas", "SALAS"),
                ("NumeroBanheiros", "BANHEIROS"), ("NumeroVarandas", "VARANDAS") })
                CriarCampo(stkRaiz, campo, rotulo);

            LblFiltroMetragem = new Label { Text = " INFORME METRAGEM DESEJADA (m²) " };
            stkRaiz.Children.Add(LblFiltroMetragem);
            TxtFiltroMetragemInicial = CriarCampo(stkRaiz, "MetragemInicial", "DE (m²)");
            TxtFiltroMetragemInicial.TextChanged += TxtFiltroMetragemInicial_TextChanged;
            TxtFiltroMetragemFinal = CriarCampo(stkRaiz, "MetragemFinal", "ATÉ (m²)");
            TxtFiltroMetragemFinal.TextChanged += TxtFiltroMetragemFinal_TextChanged;
            LblFiltroValor = new Label { Text = " INFORME O VALOR DESEJADO (R$) " };
            stkRaiz.Children.Add(LblFiltroValor);
            TxtFiltroValorInicial = CriarCampo(stkRaiz, "ValorImovelInicial", "DE (R$)");
            TxtFiltroValorInicial.TextChanged += TxtFiltroValorInicial_TextChanged;
            TxtFiltroValorFinal = CriarCampo(stkRaiz, "ValorImovelFinal", "ATÉ (R$)");
            TxtFiltroValorFinal.TextChanged += TxtFiltroValorFinal_TextChanged;

            comOpcionista1 = new Picker { Title = "OPCIONISTA", ItemDisplayBinding = new Binding("Nome") };
            comOpcionista1.SelectedIndexChanged += comOpcionista1_SelectedIndexChanged;
            stkRaiz.Children.Add(comOpcionista1);

            var btnOk = new Button { Text = "OK", StyleId = "btnOk" };
            btnOk.Clicked += OnClickOkFiltro;
            var btnLimpar = new Button { Text = "LIMPAR", StyleId = "btnLimpar" };
            btnLimpar.Clicked += ClickLimparFiltro;
            var btnCancelar = new Button { Text = "CANCELAR", StyleId = "btnCancelar" };
            btnCancelar.Clicked += OnClickCancelarFiltro;
            stkRaiz.Children.Add(new StackLayout { Orientation = StackOrientation.Horizontal, Children = { btnOk, btnLimpar, btnCancelar } });

            Content = new ScrollView { Content = stkRaiz };
        }

        /// <summary>
        /// Appends the group to pai, so call order sets screen order. A null titulo skips the
        /// heading. With no opcoes the group holds no buttons. Each button's Value is its own text,
        /// so choosing LOCAÇÃO stores "LOCAÇÃO" in the bound field. A null selecao, as for the
        /// situation group, leaves no change handler.
        /// </summary>
        private static RadioButtonGroupView CriarGrupo(StackLayout pai, string campo, EventHandler selecao, string titulo, params string[] opcoes)
        {
            var grupo = new RadioButtonGroupView();
            if (titulo != null)
                grupo.Children.Add(new Label { Text = titulo, TextColor = Color.Blue, FontSize = 12 });
            foreach (var opcao in opcoes)
                grupo.Children.Add(new RadioButton { Text = opcao, Value = opcao });
            grupo.SetBinding(RadioButtonGroupView.SelectedItemProperty, campo, BindingMode.TwoWay);
            if (selecao != null)
                grupo.SelectedItemChanged += selecao;
            pai.Children.Add(grupo);
            return grupo;
        }

        /// <summary>
        /// StyleId is the bound path, for example "MetragemInicial". The entry is returned so the
        /// caller can hook TextChanged.
        /// </summary>
        private static Entry CriarCampo(StackLayout pai, string campo, string rotulo)
        {
            var entrada = new Entry { StyleId = campo, Placeholder = rotulo };
            entrada.SetBinding(Entry.TextProperty, campo, BindingMode.TwoWay);
            pai.Children.Add(entrada);
            return entrada;
        }
    }
}
