/*
 * Builds the per-item layout for a Xamarin.Forms list of selectable entries: an image beside a
 * text label, both bound to properties of the item, inside a rounded frame. CriarTemplateLogin
 * supplies a zero margin and the "Login" binding path to CriarItemSelecao.
 */
using Xamarin.Forms;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class TotaisPorAtendimento : PaginaAtendimentos
    {
        private static DataTemplate CriarTemplateLogin()
        {
            // The lambda runs once per item, so each row gets its own new view tree rather than a
            // shared one.
            return new DataTemplate(() => CriarItemSelecao(0d, "Login"));
        }

        /// <summary>
        /// margemCartao becomes a uniform margin around the frame, and campoTexto is the binding
        /// path for the label text.
        /// </summary>
        private static View CriarItemSelecao(double margemCartao, string campoTexto)
        {
            var grade = new Grid();
            // The first column is fixed at 30 units for the image, and the star column gives the
            // text all remaining width.
            grade.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
            grade.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grade.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var imagem = new Image
            {
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center
            };
            // "ImageSelecao" is resolved against each item's BindingContext.
            imagem.SetBinding(Image.SourceProperty, "ImageSelecao");
            Grid.SetColumn(imagem, 0);
            Grid.SetRow(imagem, 0);
            grade.Children.Add(imagem);

            var texto = new Label
            {
                CharacterSpacing = 0d,
                Margin = new Thickness(2d, 0d, 0d, 0d),
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(0d),
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 12d
            };
            // The binding path comes from the caller, so the same layout can show different item
            // properties.
            texto.SetBinding(Label.TextProperty, campoTexto);
            Grid.SetColumn(texto, 1);
            Grid.SetRow(texto, 0);
            grade.Children.Add(texto);

            var cartao = new Frame
            {
                Margin = new Thickness(margemCartao),
                Padding = new Thickness(0d),
                CornerRadius = 5f,
                HasShadow = false,
                IsClippedToBounds = false,
                VerticalOptions = LayoutOptions.Start,
                BackgroundColor = Color.Transparent,
                Content = grade
            };

            // The ContentView wrapper is the root that the DataTemplate returns.
            return new ContentView
            {
                BackgroundColor = Color.Transparent,
                Content = cartao
            };
        }
    }
}
