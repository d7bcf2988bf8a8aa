/*
 * Builds the card shown for each attendance in the status list, as a DataTemplate that creates a
 * fresh control tree per item and binds every label and button to properties of that item.
 * CriarTemplateAtendimento assembles the layout: a header row, date, client, phone buttons, email
 * button, description and a property row. It relies on CriarLabel and CriarBotao for the repeated
 * bound controls. The click handlers ClickTelefone1–3, ClickEmail and ClickCodigoImovel belong to
 * the same partial class.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.Forms.OpenWhatsApp;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class ListaAtendimentosPorSatus : PaginaAtendimentos
    {
        /// <summary>
        /// The returned template's lambda runs once per rendered item, so no control is shared
        /// between cells; all data arrives through bindings to that item's BindingContext.
        /// </summary>
        DataTemplate CriarTemplateAtendimento()
        {
            return new DataTemplate(() =>
            {
                var linhaCabecalho = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(5)
                };
                // The header row holds ID, attendant and broker. Each piece carries its own
                // leading separator in its format string, so the pieces read as one line.
                linhaCabecalho.Children.Add(CriarLabel("IdMsgUsuario", "ID: {0}"));
                linhaCabecalho.Children.Add(CriarLabel("De", " - ATENDENTE: {0}"));
                var labelCorretor = CriarLabel("Para", " - CORRETOR: {0}");
                labelCorretor.FontAttributes = FontAttributes.Bold;
                linhaCabecalho.Children.Add(labelCorretor);

                var labelCliente = CriarLabel("NomeCliente", "CLIENTE: {0}");
                labelCliente.FontAttributes = FontAttributes.Bold;

                var linhaTelefones = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0)
                };
                // Each phone button binds its text to a number, its visibility to a matching flag
                // and its command to the item, and also gets a Clicked handler.
                linhaTelefones.Children.Add(CriarBotao("Telefone1", "phone1.png", "ClickTelefone1", "Telefone1Visivel", ClickTelefone1));
                linhaTelefones.Children.Add(CriarBotao("Telefone2", "phone1.png", "ClickTelefone2", "Telefone2Visivel", ClickTelefone2));
                linhaTelefones.Children.Add(CriarBotao("Telefone3", "phone1.png", "ClickTelefone3", "Telefone3Visivel", ClickTelefone3));

                var botaoEmail = CriarBotao("email_cliente", "compondomail16.png", "ClickEmail", "EmailVisivel", ClickEmail);

                var labelDescricao = CriarLabel("Msg", "DESCRIÇÃO: {0}");
                // The description is hidden through its own flag, while its text binding still
                // applies.
                labelDescricao.SetBinding(IsVisibleProperty, "MsgVisivel");

                var linhaImovel = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0)
                };
                linhaImovel.Children.Add(CriarBotao("codigo_imovel", "predio16.png", "ClickCodigoImovel", "CodigoImovelVisivel", ClickCodigoImovel));
                // Regra3 and PerfilEOrigem both use EndAndExpand, so they share the leftover width
                // to the right of the property button.
                var labelRegra = CriarLabel("Regra3", "{0}");
                labelRegra.HorizontalOptions = LayoutOptions.EndAndExpand;
                labelRegra.FontAttributes = FontAttributes.Bold;
                labelRegra.BackgroundColor = Color.Yellow;
                labelRegra.Margin = new Thickness(2, 0, 0, 0);
                linhaImovel.Children.Add(labelRegra);
                var labelPerfil = CriarLabel("PerfilEOrigem", "{0}");
                labelPerfil.HorizontalOptions = LayoutOptions.EndAndExpand;
                labelPerfil.FontAttributes = FontAttributes.Bold;
                labelPerfil.Margin = new Thickness(2, 0, 0, 0);
                linhaImovel.Children.Add(labelPerfil);

                var conteudo = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(5)
                };
                Grid.SetColumn(conteudo, 0);
                Grid.SetRow(conteudo, 0);
                conteudo.Children.Add(linhaCabecalho);
                // The date is formatted as day/month/year with 24-hour time; a null value leaves
                // only the prefix.
                conteudo.Children.Add(CriarLabel("data_envio", "DATA: {0:dd/MM/yyyy HH:mm}"));
                conteudo.Children.Add(labelCliente);
                conteudo.Children.Add(linhaTelefones);
                conteudo.Children.Add(botaoEmail);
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
                // The card goes in row 1 (Star), and nothing is placed in the Auto row 0.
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

                // The outer gray frame with no padding or margin forms the list background that
                // shows around the white card's 3-unit side margins and rounded corners.
                return new Frame
                {
                    CornerRadius = 0,
                    Padding = new Thickness(0),
                    Margin = new Thickness(0),
                    BackgroundColor = Color.FromHex("#E0E0E0"),
                    HasShadow = false,
                    IsClippedToBounds = false,
                    Content = grade
                };
            });
        }

        /// <summary>
        /// The label's text binding resolves the path against the cell's BindingContext and applies
        /// the format; for example, "ID: {0}" with IdMsgUsuario 42 shows "ID: 42".
        /// </summary>
        Label CriarLabel(string caminho, string formato)
        {
            var label = new Label
            {
                FontSize = 10,
                TextColor = Color.Black,
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                CharacterSpacing = 0
            };
            label.SetBinding(Label.TextProperty, new Binding(caminho, stringFormat: formato));
            return label;
        }

        /// <summary>
        /// The text, visibility and command come from item properties whose names are passed in,
        /// and the click handler is passed as a delegate. A button therefore carries both a bound
        /// command and a Clicked subscription.
        /// </summary>
        Button CriarBotao(string caminho, string imagem, string comando, string visivel, EventHandler clique)
        {
            var botao = new Button
            {
                ImageSource = ImageSource.FromFile(imagem),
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
            // "{0}" shows the bound value as text. The icon from the image file appears beside it,
            // and the 20-unit height keeps the row compact.
            botao.SetBinding(Button.TextProperty, new Binding(caminho, stringFormat: "{0}"));
            botao.SetBinding(IsVisibleProperty, visivel);
            botao.SetBinding(Button.CommandProperty, comando);
            // The "." path binds the parameter to the whole item, so the command receives the
            // attendance itself rather than one of its properties.
            botao.SetBinding(Button.CommandParameterProperty, new Binding("."));
            // Clicked is raised on every tap regardless of the bound command. The handler can
            // reach the item through the sender's BindingContext.
            botao.Clicked += clique;
            return botao;
        }
    }
}
