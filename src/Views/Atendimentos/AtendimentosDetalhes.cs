/*
 * Builds a fixed page for one attendance from the API lists, showing its client's name and first
 * phone.
 */
using Xamarin.Forms;

namespace ImoCorretor.Views.Atendimentos
{
    /// <summary>An attendance of the API lists: its client's name and phone.</summary>
    public class AtendimentosDetalhes : ContentPage
    {
        public AtendimentosDetalhes(ListaAtendimentosPorSatus.Atendimento atendimento)
        {
            Title = "Atendimento";
            // With no Cliente, ?. yields null, and each label shows only its caption.
            Content = new StackLayout
            {
                Padding = new Thickness(10),
                Children =
                {
                    new Label { StyleId = "NomeCompleto", Text = "CLIENTE: " + atendimento.Cliente?.NomeCompleto },
                    new Label { StyleId = "Telefone1", Text = "TELEFONE: " + atendimento.Cliente?.Telefone1 }
                }
            };
        }
    }
}
