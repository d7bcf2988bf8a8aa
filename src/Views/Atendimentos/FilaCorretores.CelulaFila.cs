/*
 * Builds the row cell for a list view: a one-row grid whose wide first column holds a horizontal
 * stack with the Posicao and Corretor labels, followed by three small colored counter labels bound
 * to TotalAtendimentosNormais, TotalAtendimentosRegra3 and TomouBola. All bindings resolve against
 * the cell's BindingContext, which the list supplies per item. Group is an observable collection
 * carrying a Key and an item count for grouped lists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class FilaCorretores : ContentPage
    {
        private static ViewCell CriarCelulaFila()
        {
            var grade = new Grid
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                RowSpacing = 0
            };
            // Star widths 5:1:1:1 give the first column five eighths of the row; on a 320-unit row
            // that is 200 units, leaving 40 for each counter.
            grade.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            grade.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grade.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grade.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grade.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });

            var pilha = new StackLayout { Orientation = StackOrientation.Horizontal };

            var lblPosicao = new Label
            {
                TextColor = Color.Black,
                Margin = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.Center
            };
            // The format appends "º", so a Posicao of 3 shows as "3º".
            lblPosicao.SetBinding(Label.TextProperty, new Binding("Posicao", stringFormat: "{0}º"));
            Grid.SetColumn(lblPosicao, 0);
            pilha.Children.Add(lblPosicao);

            var lblCorretor = new Label
            {
                TextColor = Color.Black,
                VerticalOptions = LayoutOptions.Center
            };
            lblCorretor.SetBinding(Label.TextProperty, new Binding("Corretor", stringFormat: "- {0}"));
            Grid.SetColumn(lblCorretor, 0);
            pilha.Children.Add(lblCorretor);

            // The stack gets no column of its own, so it sits in the default column 0.
            grade.Children.Add(pilha);

            grade.Children.Add(CriarContador("btnNormalLista", 1, Color.Green, Color.White, "TotalAtendimentosNormais"));
            grade.Children.Add(CriarContador("btnRegra3Lista", 2, Color.Yellow, Color.Black, "TotalAtendimentosRegra3"));
            grade.Children.Add(CriarContador("btnBolaLista", 3, Color.Red, Color.White, "TomouBola"));

            return new ViewCell { View = grade };
        }

        /// <summary>
        /// Creates one counter label for the given column; StyleId takes the given name, and the
        /// raw bound value is shown without formatting.
        /// </summary>
        private static Label CriarContador(string nome, int coluna, Color fundo, Color corTexto, string caminho)
        {
            var contador = new Label
            {
                StyleId = nome,
                WidthRequest = 30,
                Padding = new Thickness(0),
                Margin = new Thickness(3),
                CharacterSpacing = 0,
                FontSize = 12,
                BackgroundColor = fundo,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = corTexto
            };
            Grid.SetColumn(contador, coluna);
            contador.SetBinding(Label.TextProperty, new Binding(caminho));
            return contador;
        }
    }

	public class Group<TKey, TDetail> : ObservableCollection<TDetail>
    {
        public TKey Key { get; private set; }
		public int Amount { get; set; }
        public Group(TKey key, ICollection<TDetail> details)
        {
			// Amount is read once here, so later Add or Remove calls on the group do not change
			// it.
			Amount = details.Count;
            Key = key;
            foreach (TDetail detail in details)
            {
                // Filling Items directly raises no CollectionChanged events, which is harmless in
                // the constructor because nothing can have subscribed yet.
                Items.Add(detail);
            }
        }

    }
}
