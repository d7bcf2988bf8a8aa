/*
 * Builds the two Xamarin.Forms cell templates for this page in code rather than XAML. The phase
 * template lays each item out as a white rounded card: the phase description and a bold total sit
 * side by side, with an optional observation line underneath. The quantity template shows only the
 * item's Key in a horizontal stack. Every value comes from a string binding path resolved against
 * the cell's BindingContext, so renaming a property on the bound item stops that text from showing
 * without any build error.
 */
using Xamarin.Forms;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class TotaisPorAtendimento : PaginaAtendimentos
    {
        /// <summary>
        /// Each call returns a new template, and the lambda inside runs once for every cell the
        /// list creates, so no two cells share controls.
        /// </summary>
        DataTemplate CriarTemplateFase()
        {
            return new DataTemplate(() =>
            {
                var labelDescricao = new Label
                {
                    CharacterSpacing = 0,
                    Margin = new Thickness(5, 0, 0, 0),
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Padding = new Thickness(0),
                    TextColor = Color.Black,
                    FontSize = 12
                };
                labelDescricao.SetBinding(Label.TextProperty, "VarDescricaoFase");

                var labelTotal = new Label
                {
                    CharacterSpacing = 0,
                    Margin = new Thickness(0, 0, 5, 0),
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.EndAndExpand,
                    Padding = new Thickness(0),
                    TextColor = Color.Black,
                    FontSize = 14,
                    FontAttributes = FontAttributes.Bold
                };
                labelTotal.SetBinding(Label.TextProperty, "VarTotal");

                var varCellObsFase = new Label
                {
                    StyleId = "varCellObsFase",
                    CharacterSpacing = 0,
                    Margin = new Thickness(5, 0, 5, 0),
                    BackgroundColor = Color.Transparent,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Padding = new Thickness(0),
                    TextColor = Color.FromHex("#424242"),
                    FontSize = 10
                };
                // Visibility is bound apart from the text, so an item can carry an observation yet
                // keep it hidden. Because the second row's height is Auto, a hidden label lets
                // that row shrink.
                varCellObsFase.SetBinding(VisualElement.IsVisibleProperty, "VarVisualizaObsFase");
                varCellObsFase.SetBinding(Label.TextProperty, "VarObsFase");
                // Spanning both columns lets the observation use the card's full width, below both
                // the description and the total.
                Grid.SetColumnSpan(varCellObsFase, 2);

                var grid = new Grid();
                // The star column takes whatever width the total in the Auto column leaves over,
                // so a long description wraps instead of pushing the total aside.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Children.Add takes the column first and then the row, so this places the
                // description in column 0, row 0.
                grid.Children.Add(labelDescricao, 0, 0);
                grid.Children.Add(labelTotal, 1, 0);
                grid.Children.Add(varCellObsFase, 0, 1);

                return new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(0),
                    CornerRadius = 10,
                    HasShadow = false,
                    IsClippedToBounds = false,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    BackgroundColor = Color.White,
                    Content = grid
                };
            });
        }

        DataTemplate CriarTemplateQuantidade()
        {
            return new DataTemplate(() =>
            {
                var labelChave = new Label
                {
                    BackgroundColor = Color.Transparent,
                    TextColor = Color.FromHex("#00BCD4"),
                    FontSize = 12,
                    Margin = new Thickness(3),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Padding = new Thickness(0),
                    CharacterSpacing = 0,
                    FontAttributes = FontAttributes.Bold
                };
                // Shows the item's Key property.
                labelChave.SetBinding(Label.TextProperty, "Key");

                var stack = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal
                };
                stack.Children.Add(labelChave);
                return stack;
            });
        }
    }
}
