/*
 * Lays out the property details page as one scrolling stack. The order is: the photo carousel, a
 * run of empty black labels, a gray rounded frame for sale terms and one for rent terms, more
 * labels, the owner's frame and four agent labels. In the owner's frame the three phone labels and
 * the e-mail label respond to taps. Every label and frame is kept in a field so it can be reached
 * after layout.
 */
using System;
using Xamarin.Forms;
using CarouselView = PanCardView.CarouselView;

namespace ImoCorretor.Views.Imoveis
{
    public partial class ImovelDetalhes : ContentPage
    {
        /// <summary>
        /// Fixed 210-unit height; each photo uses CriaTemplateFoto.
        /// </summary>
        private CarouselView carListaFotos;
        private Label TxtEndereco, TxtLocalizacao, TxtGleba, TxtValorSemTaxas, TxtSetor, TxtTipo, TxtSubTipo, TxtCategoria;
        private Label TxtValorCondominio, TxtValorIptu, TxtDescricaoImovel, TxtNumeroQuartos, TxtSuites, TxtSalas, TxtBanheiros, TxtVarandas;
        private Label TxtAndar, TxtMetragem, TxtNomeCondominio, TxtNomeEdificio, TxtContato;
        /// <summary>
        /// Holds the five sale-term labels as one block.
        /// </summary>
        private Frame fraCondicoesVenda;
        private Label TxtObservacoesCondicoesVenda, TxtSaldoDivida, TxtValorMensalDivida, TxtParcelasRestantes, TxtUltimaParcela;
        private Frame fraCondicoesLocacao;
        private Label TxtObservacoesCondicoesLocacao;
        /// <summary>
        /// Holds the owner's name, three phones and e-mail.
        /// </summary>
        private Frame FraProprietario;
        private Label TxtNomeProprietario, TxtProprietarioTelefoneResidencial, TxtProprietarioTelefoneCelular, TxtProprietarioTelefoneComercial, TxtProprietarioEmail;
        private Label TxtOpcionista1, TxtOpcionista2, TxtOpcionista3, TxtOpcionista4;

        /// <summary>
        /// Builds the page in code: the photos, the property's data, the sale or rent conditions,
        /// the owner (phones and e-mail tappable) and the agents, all read-only labels that
        /// AtualizaDadosNoForm fills.
        /// </summary>
        private void InitializeComponent()
        {
            StackLayout stkRaiz = new StackLayout { Padding = new Thickness(10) };

            carListaFotos = new CarouselView { HeightRequest = 210, ItemTemplate = CriaTemplateFoto() };
            stkRaiz.Children.Add(carListaFotos);

            TxtEndereco = Rotulo(stkRaiz);
            TxtLocalizacao = Rotulo(stkRaiz);
            TxtGleba = Rotulo(stkRaiz);
            TxtValorSemTaxas = Rotulo(stkRaiz);
            TxtSetor = Rotulo(stkRaiz);
            TxtTipo = Rotulo(stkRaiz);
            TxtSubTipo = Rotulo(stkRaiz);
            TxtCategoria = Rotulo(stkRaiz);
            TxtValorCondominio = Rotulo(stkRaiz);
            TxtValorIptu = Rotulo(stkRaiz);
            TxtDescricaoImovel = Rotulo(stkRaiz);
            TxtNumeroQuartos = Rotulo(stkRaiz);
            TxtSuites = Rotulo(stkRaiz);
            TxtSalas = Rotulo(stkRaiz);
            TxtBanheiros = Rotulo(stkRaiz);
            TxtVarandas = Rotulo(stkRaiz);
            TxtAndar = Rotulo(stkRaiz);
            TxtMetragem = Rotulo(stkRaiz);

            StackLayout stkVenda = new StackLayout();
            TxtObservacoesCondicoesVenda = Rotulo(stkVenda);
            TxtSaldoDivida = Rotulo(stkVenda);
            TxtValorMensalDivida = Rotulo(stkVenda);
            TxtParcelasRestantes = Rotulo(stkVenda);
            TxtUltimaParcela = Rotulo(stkVenda);
            fraCondicoesVenda = Moldura(stkRaiz, stkVenda);

            StackLayout stkLocacao = new StackLayout();
            TxtObservacoesCondicoesLocacao = Rotulo(stkLocacao);
            fraCondicoesLocacao = Moldura(stkRaiz, stkLocacao);

            TxtNomeCondominio = Rotulo(stkRaiz);
            TxtNomeEdificio = Rotulo(stkRaiz);
            TxtContato = Rotulo(stkRaiz);

            StackLayout stkProprietario = new StackLayout();
            TxtNomeProprietario = Rotulo(stkProprietario);
            TxtProprietarioTelefoneResidencial = Rotulo(stkProprietario, ClickTelefone1);
            TxtProprietarioTelefoneCelular = Rotulo(stkProprietario, ClickTelefone2);
            TxtProprietarioTelefoneComercial = Rotulo(stkProprietario, ClickTelefone3);
            TxtProprietarioEmail = Rotulo(stkProprietario, ClickEmail);
            FraProprietario = Moldura(stkRaiz, stkProprietario);

            TxtOpcionista1 = Rotulo(stkRaiz);
            TxtOpcionista2 = Rotulo(stkRaiz);
            TxtOpcionista3 = Rotulo(stkRaiz);
            TxtOpcionista4 = Rotulo(stkRaiz);

            Content = new ScrollView { Content = stkRaiz };
        }

        /// <summary>
        /// Black label appended to pai. It gets a tap recognizer only when toque is given, as for
        /// ClickTelefone1 to ClickTelefone3 and ClickEmail.
        /// </summary>
        private static Label Rotulo(StackLayout pai, EventHandler toque = null)
        {
            var rotulo = new Label { TextColor = Color.Black };
            if (toque != null)
            {
                var gesto = new TapGestureRecognizer();
                gesto.Tapped += toque;
                rotulo.GestureRecognizers.Add(gesto);
            }
            pai.Children.Add(rotulo);
            return rotulo;
        }

        /// <summary>
        /// Wraps conteudo in a gray, rounded, shadowless frame and appends it to pai after whatever
        /// pai already holds.
        /// </summary>
        private static Frame Moldura(StackLayout pai, View conteudo)
        {
            var moldura = new Frame { BackgroundColor = Color.FromHex("#E0E0E0"), CornerRadius = 10, HasShadow = false, Content = conteudo };
            pai.Children.Add(moldura);
            return moldura;
        }
    }
}
