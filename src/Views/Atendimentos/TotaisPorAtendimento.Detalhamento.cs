/*
 * Handles taps on three summary lists of attendances. Each handler takes the selected Atendimento
 * and filters the page's shared tabelamsgusuario2 rows by that item's fields, ordering them by
 * descending IdMsgUsuario. It then pushes a ListaAtendimentos page titled after the item. The
 * list's selection is cleared only after a non-empty result has been shown.
 */
using System;
using System.Linq;
using ImoCorretor.Classes;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ImoCorretor.Views.Atendimentos
{
    public partial class TotaisPorAtendimento : PaginaAtendimentos
    {
        private async void ClickListaMeioContato(object sender, SelectionChangedEventArgs e)
        {
            var atendimento = e.CurrentSelection.FirstOrDefault() as Atendimento;
            // Clearing SelectedItem later raises this event again with an empty selection, and
            // this check makes that a no-op.
            if (atendimento == null) return;
            // Rows must match both the simple contact channel and the access type. Descending
            // IdMsgUsuario puts the highest ids first.
            var filtrados = tabelamsgusuario2.Where(c => c.MeioContato == atendimento.MeioContatoSimples && c.Acesso == atendimento.TipoAcesso).OrderByDescending(c => c.IdMsgUsuario);
            // When nothing matches, no page opens and the selection stays as it is.
            if (filtrados.Count() > 0)
            {
                // The title joins the channel and the access type with a slash, for example "A"
                // and "B" give "A/B".
                var listaatendimentos = new ListaAtendimentos(new ObservableCollection<TabelaMsgUsuarios2>(filtrados), atendimento.MeioContatoSimples + "/" + atendimento.TipoAcesso);
                await Navigation.PushAsync(listaatendimentos);
                lstAtendimentoMeioContato.SelectedItem = null;
            }
        }
        private async void ClickListaPorCorretor(object sender, SelectionChangedEventArgs e)
        {
            var atendimento = e.CurrentSelection.FirstOrDefault() as Atendimento;
            if (atendimento == null) return;
            // Matches the broker against the recipient field Para, and uses the full MeioContato
            // rather than MeioContatoSimples.
            var filtrados = tabelamsgusuario2.Where(c => c.Para == atendimento.CorretorSimples && c.MeioContato == atendimento.MeioContato).OrderByDescending(c => c.IdMsgUsuario);
            if (filtrados.Count() > 0)
            {
                var listaatendimentos = new ListaAtendimentos(new ObservableCollection<TabelaMsgUsuarios2>(filtrados), "Corretor: " + atendimento.CorretorSimples + " / " + atendimento.MeioContato);
                await Navigation.PushAsync(listaatendimentos);
                lstAtendimentoPorCorretor.SelectedItem = null;
            }
        }
        private async void ClickListaPorRecepcionista(object sender, SelectionChangedEventArgs e)
        {
            var atendimento = e.CurrentSelection.FirstOrDefault() as Atendimento;
            if (atendimento == null) return;
            // Works like the broker list, except that the name is matched against the sender field
            // De.
            var filtrados = tabelamsgusuario2.Where(c => c.De == atendimento.CorretorSimples && c.MeioContato == atendimento.MeioContato).OrderByDescending(c => c.IdMsgUsuario);
            if (filtrados.Count() > 0)
            {
                var listaatendimentos = new ListaAtendimentos(new ObservableCollection<TabelaMsgUsuarios2>(filtrados), "Recepcionista: " + atendimento.CorretorSimples + " / " + atendimento.MeioContato);
                await Navigation.PushAsync(listaatendimentos);
                lstAtendimentoPorRecepcionista.SelectedItem = null;
            }
        }
    }
}
