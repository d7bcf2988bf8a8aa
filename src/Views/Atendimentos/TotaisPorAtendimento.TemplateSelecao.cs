/*
 * Builds a data template for rows pairing a selection image with a text label, each bound by name
 * to the item's ImageSelecao and TextoSelecao properties. The image and label sit in a two-column
 * grid, which is wrapped in a rounded Frame and then a ContentView.
 */
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class TotaisPorAtendimento : PaginaAtendimentos
    {
        private DataTemplate CriarTemplateSelecao()
        {
            // The factory runs for each view the template creates, so every item gets its own
            // grid, image and label.
            return new DataTemplate(() =>
            {
                var grade = new Grid();
                // The icon column is fixed at 30 units, and the Star column gives the label all
                // the remaining width.
                grade.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(30) });
                grade.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grade.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

                var imagem = new Image
                {
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(imagem, 0);
                Grid.SetRow(imagem, 0);
                // The binding path is a plain string, so renaming the property breaks it only at
                // runtime, not at compile time.
                imagem.SetBinding(Image.SourceProperty, "ImageSelecao");
                grade.Children.Add(imagem);

                var texto = new Label
                {
                    CharacterSpacing = 0d,
                    Margin = new Thickness(2, 0, 0, 0),
                    BackgroundColor = Color.Transparent,
                    Padding = new Thickness(0),
                    TextColor = Color.Black,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 12
                };
                Grid.SetColumn(texto, 1);
                Grid.SetRow(texto, 0);
                texto.SetBinding(Label.TextProperty, "TextoSelecao");
                grade.Children.Add(texto);

                // Corners are rounded at 5, but IsClippedToBounds is false, so content is not
                // clipped to those corners.
                var quadro = new Frame
                {
                    Margin = new Thickness(3),
                    Padding = new Thickness(0),
                    CornerRadius = 5f,
                    HasShadow = false,
                    IsClippedToBounds = false,
                    VerticalOptions = LayoutOptions.Start,
                    BackgroundColor = Color.Transparent,
                    Content = grade
                };

                // Every layer has a transparent background, so whatever lies behind the row shows
                // through.
                return new ContentView
                {
                    BackgroundColor = Color.Transparent,
                    Content = quadro
                };
            });
        }
    }
}
