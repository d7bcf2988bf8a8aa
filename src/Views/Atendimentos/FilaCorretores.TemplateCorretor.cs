/*
 * Builds the row template for the broker queue list. Each cell is a single-row grid: a wide first
 * column shows the queue position and broker name, and three narrow columns hold the counters made
 * by CriarContador from bound values.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Atendimentos
{
	public partial class FilaCorretores : ContentPage
	{
		private static DataTemplate CriarTemplateCorretor ()
		{
			return new DataTemplate (() =>
			{
				var grid = new Grid
				{
					Padding = new Thickness (0),
					Margin = new Thickness (0),
					RowSpacing = 0
				};
				// Star widths of 5:1:1:1 give the first column five eighths of the row width and
				// each counter one eighth.
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (5, GridUnitType.Star) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
				grid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (30) });

				var linha = new StackLayout { Orientation = StackOrientation.Horizontal };

				var lblPosicao = new Label
				{
					TextColor = Color.Black,
					Margin = new Thickness (0, 0, 0, 0),
					VerticalOptions = LayoutOptions.Center
				};
				// For example, a Posicao of 3 renders as "3º".
				lblPosicao.SetBinding (Label.TextProperty, new Binding ("Posicao", stringFormat: "{0}º"));
				Grid.SetColumn (lblPosicao, 0);
				linha.Children.Add (lblPosicao);

				var lblCorretor = new Label
				{
					TextColor = Color.Black,
					VerticalOptions = LayoutOptions.Center
				};
				// The "- " prefix makes the row read like "3º - Name" beside the position label.
				lblCorretor.SetBinding (Label.TextProperty, new Binding ("Corretor", stringFormat: "- {0}"));
				Grid.SetColumn (lblCorretor, 0);
				linha.Children.Add (lblCorretor);

				grid.Children.Add (linha);

				// Each counter call passes an index from 1 to 3, matching the three narrow
				// columns, plus the item property it reads.
				var btnNormalLista = CriarContador ("btnNormalLista", 1, Color.Green, Color.White, "TotalAtendimentosNormais");
				grid.Children.Add (btnNormalLista);

				var btnRegra3Lista = CriarContador ("btnRegra3Lista", 2, Color.Yellow, Color.Black, "TotalAtendimentosRegra3");
				grid.Children.Add (btnRegra3Lista);

				var btnBolaLista = CriarContador ("btnBolaLista", 3, Color.Red, Color.White, "TomouBola");
				grid.Children.Add (btnBolaLista);

				// The grid is wrapped in a ViewCell because list templates must produce cells, not
				// bare views.
				return new ViewCell { View = grid };
			});
		}
	}
}
