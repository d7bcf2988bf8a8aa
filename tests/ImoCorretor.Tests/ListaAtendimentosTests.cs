/*
 * Checks the attendance card list built from an in-memory collection, with no database behind it.
 * The constructor starts an app with session values, captures every device request raised through
 * DeviceRequests, and opens ListaAtendimentos on three TabelaMsgUsuarios2 records under the title
 * "SITE/TELEFONE". The tests cover card text and navigation, the phone and e-mail actions that
 * reach the device, and the name and phone filters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ImoCorretor.Classes;
using ImoCorretor.Views.Atendimentos;
using Xamarin.Forms;
using Xunit;

namespace ImoCorretor.Tests
{
    [Collection("app")]
    public class ListaAtendimentosTests
    {
        readonly Ambiente ambiente;
        /// <summary>
        /// Holds each device request string in arrival order; assertions compare the whole list, so
        /// an extra or missing request fails.
        /// </summary>
        readonly List<string> pedidos = new List<string>();

        public ListaAtendimentosTests(Ambiente ambiente)
        {
            this.ambiente = ambiente;
            ambiente.NovoApp(("UsuarioLogadoSetoresAcesso", "TODOS"), ("FotosLaudosDiretorioURL", ""), ("UsuarioVerProprietario", "N"),
                ("PoderVerProprietarioTodosImoveis", "N"), ("Login", "JOAO"), ("UsuarioPerfilImovel", "AVULSO"));
            Xamarin.Essentials.DeviceRequests.Received += pedidos.Add;
            // Record 5 has every optional field visible and a fixed date. Record 7 has no name but
            // has two phones. Record 6 has only a name and one phone. The list shows them in this
            // order: 5, 7, 6.
            var atendimentos = new ObservableCollection<TabelaMsgUsuarios2>
            {
                new TabelaMsgUsuarios2 { IdMsgUsuario = 5, De = "ANA", Para = "JOAO", NomeCliente = "CARLOS SOUZA", Telefone1 = "988887777", Telefone1Visivel = true,
                    email_cliente = "carlos@exemplo.com", EmailVisivel = true, codigo_imovel = "AP10V", CodigoImovelVisivel = true, data_envio = new DateTime(2026, 12, 1, 9, 30, 0) },
                new TabelaMsgUsuarios2 { IdMsgUsuario = 7, De = "ANA", Para = "MARIA", NomeCliente = null, Telefone1 = "2133334444", Telefone1Visivel = true,
                    Telefone2 = "21977776666", Telefone2Visivel = true, Regra3 = "REGRA 3" },
                new TabelaMsgUsuarios2 { IdMsgUsuario = 6, De = "BIA", Para = "JOAO", NomeCliente = "CARLA LIMA", Telefone1 = "21955554444", Telefone1Visivel = true }
            };
            ambiente.Plataforma.Executar(() => Application.Current.MainPage = new NavigationPage(new ListaAtendimentos(atendimentos, "SITE/TELEFONE")));
        }

        [Fact]
        public void MostraOsCartoesComTituloETotalEAbreOImovelEAFicha()
        {
            string tela = ambiente.EsperarTela(5, "LblStatus: SITE/TELEFONE", "LblTotalAtendimentos: Total de 3 cliente(s)");
            // Runs of two spaces are collapsed first, so the match doesn't depend on padding
            // inside the rendered card.
            Assert.Contains("[0] ID: 5 | - ATENDENTE: ANA | - CORRETOR: JOAO | DATA: 01/12/2026 09:30 | CLIENTE: CARLOS SOUZA | (988887777) | (carlos@exemplo.com) | (AP10V)", tela.Replace("  ", " "));
            // Only the text before "[1]" is searched, so this checks that card 0 carries no second
            // phone, not the whole screen.
            Assert.DoesNotContain("(21977776666)", tela.Substring(0, tela.IndexOf("[1]")));

            // The second argument picks the card, here card 0, which is the only one with a
            // property code.
            ambiente.Tela.Tocar("AP10V", 0);
            ambiente.EsperarTela(5, "=== ImovelDetalhes ===");
            ambiente.Tela.Voltar();
            ambiente.Tela.Selecionar("lstConsultaSimples", 2);
            ambiente.EsperarTela(5, "lblInfo: Ficha Atendimento: 1");
            ambiente.Tela.Voltar();
            ambiente.EsperarTela(5, "LblStatus: SITE/TELEFONE");
            // Selecting the same row again after going back must open the record page a second
            // time.
            ambiente.Tela.Selecionar("lstConsultaSimples", 2);
            ambiente.EsperarTela(5, "lblInfo: Ficha Atendimento: 1");
        }

        /// <summary>
        /// A 9-digit phone gets 5521 in front and an 11-digit one gets 55, e.g. 988887777 becomes
        /// 5521988887777. SMS sends a fixed text.
        /// </summary>
        [Theory]
        [InlineData(0, "988887777", "WHATSAPP", "ABRIR https://wa.me/5521988887777?text=Oi")]
        [InlineData(1, "21977776666", "WHATSAPP", "ABRIR https://wa.me/5521977776666?text=Oi")]
        [InlineData(1, "2133334444", "SMS", "SMS para 2133334444: Teste de envio SMS app DEMO.")]
        [InlineData(2, "21955554444", "LIGAR", "LIGAR para 21955554444")]
        public void CadaTelefoneDoCartaoChegaAoAparelho(int cartao, string telefone, string acao, string pedido)
        {
            ambiente.EsperarTela(5, "Total de 3 cliente(s)");
            ambiente.Tela.Tocar(telefone, cartao);
            ambiente.EsperarTela(5, "O que deseja fazer com número: " + telefone);
            ambiente.Tela.Responder(acao);
            // Only WHATSAPP asks for a message: a prompt shows the number in entrada1 and takes
            // the text in entrada2.
            if (acao == "WHATSAPP")
            {
                ambiente.EsperarTela(5, "entrada1: [" + telefone + "]");
                ambiente.Tela.Digitar("entrada2", "Oi");
                ambiente.Tela.Tocar("OK");
            }
            // Device requests arrive asynchronously, so the platform must go idle before the list
            // is read.
            ambiente.Plataforma.AguardarQuieto();
            Assert.Equal(new[] { pedido }, pedidos);

            // Emptied so the e-mail tap is checked on its own; the subject goes out empty.
            pedidos.Clear();
            ambiente.Tela.Tocar("carlos@exemplo.com", 0);
            ambiente.Plataforma.AguardarQuieto();
            Assert.Equal(new[] { "E-MAIL para carlos@exemplo.com | assunto:  | " }, pedidos);
        }

        /// <summary>
        /// "carl" matches CARLOS and CARLA, and "7777" matches records 5 and 7. "carlos" with
        /// "5555" finds nothing, because no card meets both conditions; CARLA has 5555 but not that
        /// name.
        /// </summary>
        [Theory]
        [InlineData("carl", "", "[0] ID: 6", "Total de 2 cliente(s)")]
        [InlineData("", "7777", "[0] ID: 7", "Total de 2 cliente(s)")]
        [InlineData("carlos", "5555", null, "Nenhum item foi encontrado!")]
        public void FiltroPorNomeETelefone(string nome, string telefone, string primeiro, string total)
        {
            ambiente.EsperarTela(5, "Total de 3 cliente(s)");
            ambiente.Tela.Tocar("lupa24.png");
            ambiente.Tela.Digitar("TxtFiltroNomeCliente", nome);
            ambiente.Tela.Digitar("TxtFiltroTelefone", telefone);
            ambiente.Tela.Tocar("btnOkFiltro");
            string tela = ambiente.EsperarTela(5, total);
            if (primeiro != null)
                Assert.Contains(primeiro, tela);
            // After OK the filter panel is closed, so its input field is no longer on screen.
            Assert.DoesNotContain("TxtFiltroNomeCliente", tela);

            ambiente.Tela.Tocar("lupa24.png");
            ambiente.Tela.Tocar("btnLimparFiltro");
            ambiente.Tela.Tocar("btnOkFiltro");
            ambiente.EsperarTela(5, "Total de 3 cliente(s)");
        }
    }
}
