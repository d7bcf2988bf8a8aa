/*
 * Builds, in code rather than XAML, the card that the TotaisPorAtendimento page shows for each
 * item of a list. LoadDataTemplate returns a DataTemplate whose factory creates a fresh control
 * tree for every item. The tree is an outer gray frame and grid, a white rounded frame inside
 * them, and a vertical stack of labels and link-style buttons inside that. Each text and
 * visibility value is bound by property name to the item's binding context. Each button binds a
 * command from that item and also subscribes a Clicked handler on the page, so a tap reaches code
 * in both places.
 */
using Xamarin.Forms;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class TotaisPorAtendimento : PaginaAtendimentos
    {

        /// <summary>
        /// The lambda passed to DataTemplate runs once for each cell the list creates, not once
        /// here. Each row therefore gets its own controls and its own event subscriptions. The
        /// method only wraps that factory.
        /// </summary>
        private DataTemplate LoadDataTemplate(object item)
        {
            //
            // Define The Layout in Code
            //
            var itemTemplate =
                new DataTemplate(() =>
                {
                    // Light gray (224, 224, 224) backdrop with no padding or rounding. With the
                    // inner frame's 3-unit side margins, it shows as a thin gray strip on the left
                    // and right of each card.
                    Frame frameExterno = new Frame() { CornerRadius = 0, Padding = 0, Margin = 0, BackgroundColor = Color.FromRgb(224, 224, 224), HasShadow = false, IsClippedToBounds = false };
                    Grid gridExterno = new Grid() { Margin = 0, Padding = 0, RowSpacing = 0 };
                    // One star column fills the width. Row 0 sizes to its content and row 1 takes
                    // the remaining height; the white card is placed in row 1 below.
                    gridExterno.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                    gridExterno.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                    gridExterno.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                    // White card with 12-unit rounded corners. Margin (3, 0, 3, 0) insets it 3
                    // units on the left and right and not at all above or below.
                    Frame frame = new Frame() { CornerRadius = 12, BackgroundColor = Color.White, Padding = 0, Margin = new Thickness(3, 0, 3, 0), HasShadow = false, IsClippedToBounds = false };
                    Grid.SetColumn(frame, 0);
                    Grid.SetRow(frame, 1);
                    // Vertical stack that becomes the card's content and holds every line of the
                    // card from top to bottom. Its 5-unit margin keeps the text off the rounded
                    // edges.
                    StackLayout stackExternoGeral = new StackLayout()
                    {
                        Orientation = StackOrientation.Vertical,
                        VerticalOptions = LayoutOptions.Start,
                        Margin = new Thickness(5)
                    };
                    Grid.SetColumn(stackExternoGeral, 0);
                    Grid.SetRow(stackExternoGeral, 0);
                    // Horizontal header row whose three labels read as one line, because the
                    // second and third formats begin with a dash separator. For example, ID 42, De
                    // "X" and Para "Y" render as "ID: 42 - ATENDENTE: X - CORRETOR: Y".
                    StackLayout stackIdEmailDe = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        VerticalOptions = LayoutOptions.Start,
                        Margin = new Thickness(5)
                    };
                    Label labelIdMsgUsuario = new Label()
                    {
                        FontSize = 10,
                        TextColor = Color.Black,
                        Margin = 0,
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    labelIdMsgUsuario.SetBinding(Label.TextProperty, new Binding("IdMsgUsuario", stringFormat: "ID: {0}"));
                    stackIdEmailDe.Children.Add(labelIdMsgUsuario);
                    Label labelDe = new Label()
                    {
                        FontSize = 10,
                        TextColor = Color.Black,
                        Margin = 0,
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    labelDe.SetBinding(Label.TextProperty, new Binding("De", stringFormat: " - ATENDENTE: {0}"));
                    stackIdEmailDe.Children.Add(labelDe);
                    Label labelPara = new Label()
                    {
                        FontSize = 10,
                        TextColor = Color.Black,
                        FontAttributes = FontAttributes.Bold,
                        Margin = 0,
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    // This is the only bold label in the header row.
                    labelPara.SetBinding(Label.TextProperty, new Binding("Para", stringFormat: " - CORRETOR: {0}"));
                    stackIdEmailDe.Children.Add(labelPara);
                    stackExternoGeral.Children.Add(stackIdEmailDe);

                    Label labelDataEnvio = new Label()
                    {
                        FontSize = 10,
                        TextColor = Color.Black,
                        Margin = 0,
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    // The custom format shows a DateTime as day/month/year plus 24-hour time. The
                    // pattern applies only if data_envio is a DateTime or another IFormattable
                    // value; a plain string is shown unchanged.
                    labelDataEnvio.SetBinding(Label.TextProperty, new Binding("data_envio", stringFormat: "DATA: {0:dd/MM/yyyy HH:mm}"));
                    stackExternoGeral.Children.Add(labelDataEnvio);

                    Label labelNomeCliente = new Label()
                    {
                        FontSize = 10,
                        TextColor = Color.Black,
                        FontAttributes = FontAttributes.Bold,
                        Margin = 0,
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    // Bold like the CORRETOR label, so the client line stands out from the date
                    // above it.
                    labelNomeCliente.SetBinding(Label.TextProperty, new Binding("NomeCliente", stringFormat: "CLIENTE: {0}"));
                    stackExternoGeral.Children.Add(labelNomeCliente);

                    // Horizontal row for up to three phone buttons. Each button's IsVisible is
                    // bound separately, and a hidden child takes no space in a StackLayout, so
                    // numbers that are absent leave no gap.
                    StackLayout stackTelefones = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        VerticalOptions = LayoutOptions.Start,
                        Margin = 0
                    };
                    // Styled as a link: transparent background, blue text, no padding and, set
                    // below, no border and a 20-unit height request. Together these keep the
                    // button about the size of a text line with the phone icon beside it.
                    Button buttonTelefone1 = new Button()
                    {
                        FontSize = 10,
                        HorizontalOptions = LayoutOptions.Start,
                        BackgroundColor = Color.Transparent,
                        TextColor = Color.Blue,
                        Margin = 0,
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    buttonTelefone1.SetBinding(Button.TextProperty, new Binding("Telefone1", stringFormat: "{0}"));
                    buttonTelefone1.ImageSource = "phone1.png";
                    buttonTelefone1.SetBinding(Button.IsVisibleProperty, new Binding("Telefone1Visivel"));
                    buttonTelefone1.HeightRequest = 20;
                    // The command comes from the record itself, as a property named ClickTelefone1
                    // on the binding context, and is separate from the page-level Clicked handler
                    // attached below.
                    buttonTelefone1.SetBinding(Button.CommandProperty, new Binding("ClickTelefone1"));
                    // The "." Binding passes the card's own binding context, the whole record,
                    // as the command parameter, so the command sees every field and not just the
                    // phone text.
                    buttonTelefone1.SetBinding(Button.CommandParameterProperty, new Binding("."));
                    buttonTelefone1.BorderWidth = 0;
                    // The page's own handler is subscribed as well. A tap raises Clicked and, when
                    // the record provides a command, also executes that command, so both run.
                    buttonTelefone1.Clicked += this.ClickTelefone1;
                    stackTelefones.Children.Add(buttonTelefone1);
                    Button buttonTelefone2 = new Button()
                    {
                        FontSize = 10,
                        HorizontalOptions = LayoutOptions.Start,
                        BackgroundColor = Color.Transparent,
                        TextColor = Color.Blue,
                        Margin = 0,
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    // Same pattern as the first phone button, bound to the second number, its own
                    // visibility flag and its own command and handler.
                    buttonTelefone2.SetBinding(Button.TextProperty, new Binding("Telefone2", stringFormat: "{0}"));
                    buttonTelefone2.SetBinding(Button.IsVisibleProperty, new Binding("Telefone2Visivel"));
                    buttonTelefone2.ImageSource = "phone1.png";
                    buttonTelefone2.HeightRequest = 20;
                    buttonTelefone2.SetBinding(Button.CommandProperty, new Binding("ClickTelefone2"));
                    buttonTelefone2.SetBinding(Button.CommandParameterProperty, new Binding("."));
                    buttonTelefone2.BorderWidth = 0;
                    buttonTelefone2.Clicked += this.ClickTelefone2;
                    stackTelefones.Children.Add(buttonTelefone2);
                    Button buttonTelefone3 = new Button()
                    {
                        FontSize = 10,
                        HorizontalOptions = LayoutOptions.Start,
                        BackgroundColor = Color.Transparent,
                        TextColor = Color.Blue,
                        Margin = 0,
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    // Same pattern again for the third number; here the visibility binding is set
                    // after the command bindings, which does not change the result.
                    buttonTelefone3.SetBinding(Button.TextProperty, new Binding("Telefone3", stringFormat: "{0}"));
                    buttonTelefone3.ImageSource = "phone1.png";
                    buttonTelefone3.HeightRequest = 20;
                    buttonTelefone3.SetBinding(Button.CommandProperty, new Binding("ClickTelefone3"));
                    buttonTelefone3.SetBinding(Button.CommandParameterProperty, new Binding("."));
                    buttonTelefone3.SetBinding(Button.IsVisibleProperty, new Binding("Telefone3Visivel"));
                    buttonTelefone3.BorderWidth = 0;
                    buttonTelefone3.Clicked += this.ClickTelefone3;
                    stackTelefones.Children.Add(buttonTelefone3);
                    stackExternoGeral.Children.Add(stackTelefones);
                    // Placed directly in the main stack, on its own line below the phone row, and
                    // uses the mail icon instead of the phone icon.
                    Button buttonEmailCliente = new Button()
                    {
                        FontSize = 10,
                        HorizontalOptions = LayoutOptions.Start,
                        BackgroundColor = Color.Transparent,
                        TextColor = Color.Blue,
                        Margin = 0,
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    // Binding paths must match the record's property names exactly, including
                    // lowercase names like email_cliente. A path that does not match does not
                    // throw; the text just stays empty, so renaming either side needs care.
                    buttonEmailCliente.SetBinding(Button.TextProperty, new Binding("email_cliente", stringFormat: "{0}"));
                    buttonEmailCliente.ImageSource = "compondomail16.png";
                    buttonEmailCliente.SetBinding(Button.IsVisibleProperty, new Binding("EmailVisivel"));
                    buttonEmailCliente.HeightRequest = 20;
                    buttonEmailCliente.SetBinding(Button.CommandProperty, new Binding("ClickEmail"));
                    buttonEmailCliente.SetBinding(Button.CommandParameterProperty, new Binding("."));
                    buttonEmailCliente.BorderWidth = 0;
                    buttonEmailCliente.Clicked += this.ClickEmail;
                    stackExternoGeral.Children.Add(buttonEmailCliente);

                    Label labelMsg = new Label()
                    {
                        FontSize = 10,
                        TextColor = Color.Black,
                        Margin = 0,
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    labelMsg.SetBinding(Label.TextProperty, new Binding("Msg", stringFormat: "DESCRIÇÃO: {0}"));
                    // Visibility follows MsgVisivel on the record, so the description line can be
                    // hidden entirely when the record sets that flag to false.
                    labelMsg.SetBinding(Label.IsVisibleProperty, new Binding("MsgVisivel"));
                    stackExternoGeral.Children.Add(labelMsg);

                    // Bottom row holding the property-code button at the start, followed by two
                    // bold labels.
                    StackLayout stackImovel = new StackLayout()
                    {
                        Orientation = StackOrientation.Horizontal,
                        VerticalOptions = LayoutOptions.Start,
                        Margin = 0
                    };
                    Button buttonCodigoImovel = new Button()
                    {
                        FontSize = 10,
                        HorizontalOptions = LayoutOptions.Start,
                        BackgroundColor = Color.Transparent,
                        TextColor = Color.Blue,
                        Margin = 0,
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    // Shows codigo_imovel next to the building icon. As with the other buttons, a
                    // tap passes the whole record to the ClickCodigoImovel command and also raises
                    // the page's handler.
                    buttonCodigoImovel.SetBinding(Button.TextProperty, new Binding("codigo_imovel", stringFormat: "{0}"));
                    buttonCodigoImovel.ImageSource = "predio16.png";
                    buttonCodigoImovel.SetBinding(Button.IsVisibleProperty, new Binding("CodigoImovelVisivel"));
                    buttonCodigoImovel.HeightRequest = 20;
                    buttonCodigoImovel.SetBinding(Button.CommandProperty, new Binding("ClickCodigoImovel"));
                    buttonCodigoImovel.SetBinding(Button.CommandParameterProperty, new Binding("."));
                    buttonCodigoImovel.BorderWidth = 0;
                    buttonCodigoImovel.Clicked += this.ClickCodigoImovel;
                    stackImovel.Children.Add(buttonCodigoImovel);
                    // A yellow background and, set below, bold text highlight the Regra3 value.
                    // The 2-unit left margin separates it from the element before it.
                    Label labelRegra3 = new Label()
                    {
                        FontSize = 10,
                        TextColor = Color.Black,
                        BackgroundColor = Color.Yellow,
                        Margin = new Thickness(2, 0, 0, 0),
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    labelRegra3.SetBinding(Label.TextProperty, new Binding("Regra3", stringFormat: "{0}"));
                    // EndAndExpand on this label and the next lets them claim the row's leftover
                    // width and push toward the right end, which keeps the code button at the
                    // start.
                    labelRegra3.HorizontalOptions = LayoutOptions.EndAndExpand;
                    labelRegra3.FontAttributes = FontAttributes.Bold;
                    stackImovel.Children.Add(labelRegra3);
                    Label labelPerfilEOrigem = new Label()
                    {
                        FontSize = 10,
                        TextColor = Color.Black,
                        Margin = new Thickness(2, 0, 0, 0),
                        Padding = 0,
                        CharacterSpacing = 0
                    };
                    // Second right-hand label, bound to PerfilEOrigem, with the same margin,
                    // expansion and bold style as Regra3.
                    labelPerfilEOrigem.SetBinding(Label.TextProperty, new Binding("PerfilEOrigem", stringFormat: "{0}"));
                    labelPerfilEOrigem.HorizontalOptions = LayoutOptions.EndAndExpand;
                    labelPerfilEOrigem.FontAttributes = FontAttributes.Bold;
                    stackImovel.Children.Add(labelPerfilEOrigem);
                    stackExternoGeral.Children.Add(stackImovel);

                    // Assembly runs from the inside out: the stack becomes the white frame's
                    // content, the frame joins the grid in row 1, and the grid becomes the gray
                    // frame's content.
                    frame.Content = stackExternoGeral;
                    gridExterno.Children.Add(frame);
                    frameExterno.Content = gridExterno;
                    // The gray frame is the root view that the list displays for the item.
                    return frameExterno;
                });

            //
            // Return The Custom Data Template
            //
            return itemTemplate;
        }
    }
}
