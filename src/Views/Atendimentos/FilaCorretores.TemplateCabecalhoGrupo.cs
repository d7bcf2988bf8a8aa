/*
 * Builds a data template whose cells show each item's Key in bold white text on a colored
 * horizontal strip.
 */
using Xamarin.Forms;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class FilaCorretores : ContentPage
    {
        private DataTemplate CriarTemplateCabecalhoGrupo()
        {
            // The factory runs for every cell created, so each cell gets its own label and layout
            // instead of sharing views.
            return new DataTemplate(() =>
            {
                var lblChave = new Label
                {
                    TextColor = Color.White,
                    FontAttributes = FontAttributes.Bold,
                    Margin = new Thickness(0, 0, 0, 0),
                    VerticalOptions = LayoutOptions.Center
                };
                // Reads Key from each cell's binding context, such as a grouping object.
                lblChave.SetBinding(Label.TextProperty, "Key");

                var stkGrupo = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Padding = new Thickness(5),
                    BackgroundColor = Color.FromHex("#607D8B"),
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                stkGrupo.Children.Add(lblChave);

                // A cell type is required here, so the strip is wrapped in a ViewCell.
                return new ViewCell { View = stkGrupo };
            });
        }
    }
}
