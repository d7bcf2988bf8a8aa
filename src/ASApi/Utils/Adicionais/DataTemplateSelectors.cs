using ImoCorretor;
using Xamarin.Forms;

namespace ASApi.Utils.Adicionais
{
    public static class DataTemplateSelectors
    {
        /// <summary>
        /// The cell of an attendance of the API lists: the client's name and phone on the colour
        /// of the status shown (Globals.corDeFundo).
        /// </summary>
        public static DataTemplate ListViewCelulasDosAtendimentos()
        {
            return new DataTemplate(() =>
            {
                var nome = new Label { TextColor = Color.White, FontAttributes = FontAttributes.Bold };
                nome.SetBinding(Label.TextProperty, "Cliente.NomeCompleto");
                var telefone = new Label { TextColor = Color.White };
                telefone.SetBinding(Label.TextProperty, "Cliente.Telefone1");
                return new Frame
                {
                    BackgroundColor = Color.FromHex(Globals.corDeFundo),
                    CornerRadius = 5,
                    Padding = new Thickness(5),
                    Content = new StackLayout { Children = { nome, telefone } }
                };
            });
        }
    }
}
