/*
 * Builds in code the visual template for one item of an attendance list: a grey outer frame holds
 * a grid whose second row carries a white rounded card of stacked rows. Every label and button is
 * bound to a property path on the item's binding context, so the same tree shows whichever item it
 * is given. CarregarTemplateAtendimento assembles the layout and delegates each bound control to
 * CriarLabelTemplate or CriarBotaoTemplate. Each button gets both a bound command and a Clicked
 * handler from the page.
 */
using System;
using Xamarin.Forms;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class ListaAtendimentos : PaginaAtendimentos
    {

        #region Template atendimento

        /// <summary>
        /// Each call creates a fresh control tree, so every list item gets its own controls rather
        /// than sharing one instance.
        /// </summary>
        private object CarregarTemplateAtendimento()
        {
            var linhaIdentificacao = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(5)
            };
            // The three labels sit side by side in one horizontal row. Their format strings carry
            // the " - " separators, so together they read as one sentence, and only the last one
            // is bold.
            linhaIdentificacao.Children.Add(CriarLabelTemplate("IdMsgUsuario", "ID: {0}", false));
            linhaIdentificacao.Children.Add(CriarLabelTemplate("De", " - ATENDENTE: {0}", false));
            linhaIdentificacao.Children.Add(CriarLabelTemplate("Para", " - CORRETOR: {0}", true));

            var linhaTelefones = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0)
            };
            // Each phone button shows its number as its text and hides through its own visibility
            // flag. On a tap it runs its bound command and also the matching page handler.
            linhaTelefones.Children.Add(CriarBotaoTemplate("Telefone1", "phone1.png", "ClickTelefone1", "Telefone1Visivel", ClickTelefone1));
            linhaTelefones.Children.Add(CriarBotaoTemplate("Telefone2", "phone1.png", "ClickTelefone2", "Telefone2Visivel", ClickTelefone2));
            linhaTelefones.Children.Add(CriarBotaoTemplate("Telefone3", "phone1.png", "ClickTelefone3", "Telefone3Visivel", ClickTelefone3));

            var labelDescricao = CriarLabelTemplate("Msg", "DESCRIÇÃO: {0}", false);
            // Only this label has a visibility binding, so the description line collapses when
            // MsgVisivel is false while the other labels always stay shown.
            labelDescricao.SetBinding(VisualElement.IsVisibleProperty, "MsgVisivel");

            var labelRegra = CriarLabelTemplate("Regra3", "{0}", true);
            // EndAndExpand pushes this label toward the right end of the property row, after the
            // property code button.
            labelRegra.HorizontalOptions = LayoutOptions.EndAndExpand;
            labelRegra.BackgroundColor = Color.Yellow;
            labelRegra.Margin = new Thickness(2, 0, 0, 0);

            var labelPerfil = CriarLabelTemplate("PerfilEOrigem", "{0}", true);
            labelPerfil.HorizontalOptions = LayoutOptions.EndAndExpand;
            labelPerfil.Margin = new Thickness(2, 0, 0, 0);

            var linhaImovel = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(0)
            };
            linhaImovel.Children.Add(CriarBotaoTemplate("codigo_imovel", "predio16.png", "ClickCodigoImovel", "CodigoImovelVisivel", ClickCodigoImovel));
            linhaImovel.Children.Add(labelRegra);
            linhaImovel.Children.Add(labelPerfil);

            var conteudo = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Start,
                Margin = new Thickness(5)
            };
            Grid.SetColumn(conteudo, 0);
            Grid.SetRow(conteudo, 0);
            conteudo.Children.Add(linhaIdentificacao);
            // The date format renders the bound value as day/month/year followed by 24-hour time.
            conteudo.Children.Add(CriarLabelTemplate("data_envio", "DATA: {0:dd/MM/yyyy HH:mm}", false));
            conteudo.Children.Add(CriarLabelTemplate("NomeCliente", "CLIENTE: {0}", true));
            conteudo.Children.Add(linhaTelefones);
            conteudo.Children.Add(CriarBotaoTemplate("email_cliente", "compondomail16.png", "ClickEmail", "EmailVisivel", ClickEmail));
            conteudo.Children.Add(labelDescricao);
            conteudo.Children.Add(linhaImovel);

            var cartao = new Frame
            {
                CornerRadius = 12,
                BackgroundColor = Color.White,
                Padding = new Thickness(0),
                Margin = new Thickness(3, 0, 3, 0),
                HasShadow = false,
                IsClippedToBounds = false,
                Content = conteudo
            };
            // Row 1 is the Star row. Row 0 is Auto and has no child, so it takes no height and the
            // card fills the grid.
            Grid.SetColumn(cartao, 0);
            Grid.SetRow(cartao, 1);

            var grade = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                RowSpacing = 0
            };
            grade.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grade.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grade.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grade.Children.Add(cartao);

            // The outer frame has no padding, so the grey background shows only through the card's
            // 3-unit side margins, framing each item.
            return new Frame
            {
                CornerRadius = 0,
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                BackgroundColor = Color.FromRgb(224, 224, 224),
                HasShadow = false,
                IsClippedToBounds = false,
                Content = grade
            };
        }

        /// <summary>
        /// Creates a 10-point black label with no spacing. Its text comes from the binding's
        /// StringFormat, so {0} in formato is replaced by the value at caminho. The negrito flag
        /// makes the label bold.
        /// </summary>
        private Label CriarLabelTemplate(string caminho, string formato, bool negrito)
        {
            var label = new Label
            {
                FontSize = 10,
                TextColor = Color.Black,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                CharacterSpacing = 0
            };
            if (negrito)
                label.FontAttributes = FontAttributes.Bold;
            label.SetBinding(Label.TextProperty, new Binding(caminho, stringFormat: formato));
            return label;
        }

        private Button CriarBotaoTemplate(string caminhoTexto, string imagem, string caminhoComando, string caminhoVisivel, EventHandler clique)
        {
            var botao = new Button
            {
                ImageSource = imagem,
                HeightRequest = 20,
                BorderWidth = 0,
                FontSize = 10,
                HorizontalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                TextColor = Color.Blue,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                CharacterSpacing = 0
            };
            // The "{0}" format turns the bound value into the button text, whatever its type.
            botao.SetBinding(Button.TextProperty, new Binding(caminhoTexto, stringFormat: "{0}"));
            botao.SetBinding(VisualElement.IsVisibleProperty, caminhoVisivel);
            botao.SetBinding(Button.CommandProperty, caminhoComando);
            // The "." path passes the whole bound item as the command parameter, not just the
            // displayed text.
            botao.SetBinding(Button.CommandParameterProperty, ".");
            // The handler is added alongside the bound command, so a tap triggers both of them.
            botao.Clicked += clique;
            return botao;
        }

        #endregion



    }
}
