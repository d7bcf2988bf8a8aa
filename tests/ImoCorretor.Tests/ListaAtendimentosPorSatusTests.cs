/*
 * Checks the per-status attendance list against rows seeded in the central database. Before each
 * test, the constructor resets the atendimentos table and starts a new app. Abrir then mounts the
 * page for one status as the root of a NavigationPage on the platform thread, and returns the
 * rendered screen once every expected text shows. The theory checks the header, the monthly total
 * and the card color for each status. One fact walks through the filters and opening a record, and
 * the last test points the API address at a closed port to get the failure alert.
 */
using ImoCorretor.Classes;
using ImoCorretor.Views.Atendimentos;
using Xamarin.Forms;
using Xunit;

namespace ImoCorretor.Tests
{
    [Collection("app")]
    public class ListaAtendimentosPorSatusTests
    {
        readonly Ambiente ambiente;

        public ListaAtendimentosPorSatusTests(Ambiente ambiente)
        {
            this.ambiente = ambiente;
            // The row dated two months back falls outside the current month, so only two of the
            // three status_agrupado 1 rows may count. Status 3 has three rows, one of them with no
            // name and no phone.
            ambiente.Executar("DELETE FROM atendimentos; INSERT INTO atendimentos (status_agrupado, data_venda, cliente_nome_completo, cliente_telefone1) VALUES"
                + " (1, CURDATE(), 'João Silva', '21988887777'), (1, CURDATE(), 'Maria Souza', '21977776666'), (1, CURDATE() - INTERVAL 2 MONTH, 'Antigo', '1'),"
                + " (2, CURDATE(), 'Pedro Lima', '21966665555'), (3, CURDATE(), NULL, NULL), (3, CURDATE(), 'Rui Melo', '21944443333'),"
                + " (3, CURDATE(), 'Eva Dias', '21933332222')", Ambiente.BancoCentral);
            ambiente.NovoApp();
        }

        string Abrir(Globals.StatusAtendimento status, params string[] esperado)
        {
            ambiente.Plataforma.Executar(() => Application.Current.MainPage = new NavigationPage(new ListaAtendimentosPorSatus(status)));
            return ambiente.EsperarTela(5, esperado);
        }

        [Theory]
        [InlineData(Globals.StatusAtendimento.AguardandoCorretor, "EM BUSCA DE ATENDIMENTO", "#2f5bd3", 2)]
        [InlineData(Globals.StatusAtendimento.EmAtendimento, "ATENDIMENTOS ATIVOS", "#117864", 1)]
        [InlineData(Globals.StatusAtendimento.Concluido, "ATENDIMENTOS FINALIZADOS", "#6C3483", 3)]
        [InlineData(Globals.StatusAtendimento.EmDisponiveis, "EM ATENDIMENTOS DISPONIVEIS", "#d1332f", 0)]
        public void CadaStatusMostraCabecalhoCorETotalDoMes(Globals.StatusAtendimento status, string cabecalho, string cor, int total)
        {
            // Pins the month pointer to today's month, the month CURDATE() gave the seeded rows.
            Globals.PonteiroMesAno = Globals.MesAnoAtualCorretaString();
            string tela = Abrir(status, "LblStatus: " + cabecalho, "TOTAL DE " + total + " CLIENTE(s)");
            // Each list item renders on its own line, starting with two spaces and a bracketed
            // index. Splitting on that marker gives one piece more than the item count, e.g. 3
            // pieces for a total of 2.
            Assert.Equal(total, tela.Split("\n  [").Length - 1);
            // The card is built from the template selector itself rather than taken from the list,
            // so its color is checked even for the status whose total is 0 and whose list is
            // empty.
            var cartao = (Frame)ASApi.Utils.Adicionais.DataTemplateSelectors.ListViewCelulasDosAtendimentos().CreateContent();
            Assert.Equal(Color.FromHex(cor), cartao.BackgroundColor);
        }

        [Fact]
        public void FiltraPorNomeOuTelefoneLimpaRecarregaEAbreODetalhe()
        {
            Abrir(Globals.StatusAtendimento.Concluido, "TOTAL DE 3 CLIENTE(s)");
            ambiente.Tela.Tocar("lupa24.png");
            // Lowercase "rui" still finds Rui Melo, so the name filter ignores case.
            ambiente.Tela.Digitar("TxtFiltroNomeCliente", "rui");
            ambiente.Tela.Tocar("btnOkFiltro");
            string tela = ambiente.EsperarTela(5, "TOTAL DE 1 CLIENTE(s)");
            Assert.Contains("[0] Rui Melo | 21944443333", tela);

            ambiente.Tela.Tocar("lupa24.png");
            // "3333" matches both Rui Melo (21944443333) and Eva Dias (21933332222). The row with
            // a null phone never matches.
            ambiente.Tela.Digitar("TxtFiltroTelefone", "3333");
            ambiente.Tela.Tocar("btnOkFiltro");
            ambiente.EsperarTela(5, "TOTAL DE 2 CLIENTE(s)");

            ambiente.Tela.Tocar("lupa24.png");
            ambiente.Tela.Digitar("TxtFiltroTelefone", "0000");
            ambiente.Tela.Tocar("btnOkFiltro");
            ambiente.EsperarTela(5, "TOTAL DE 0 CLIENTE(s)");

            ambiente.Tela.Tocar("lupa24.png");
            // Clearing, with no OK tap after it, brings back all three rows.
            ambiente.Tela.Tocar("btnLimparFiltro");
            ambiente.EsperarTela(5, "TOTAL DE 3 CLIENTE(s)");
            // Row 2 is expected to be Eva Dias, the last status-3 row seeded.
            ambiente.Tela.Selecionar("lstConsultaSimples", 2);
            ambiente.EsperarTela(5, "=== Atendimento ===", "CLIENTE: Eva Dias", "TELEFONE: 21933332222");
        }

        [Fact]
        public void SemAApiMostraFalha()
        {
            string api = EnderecosServico.Api;
            // Loopback port 9 stands in for an unreachable API. The finally block puts the address
            // back so later tests in the same collection reach the real service.
            EnderecosServico.Api = "http://127.0.0.1:9/";
            try
            {
                Abrir(Globals.StatusAtendimento.AguardandoCorretor, "*** ALERTA: Falha! | Ops! Não foi possível consultar os Atendimentos, tente novamente.");
                ambiente.Tela.Responder("OK");
            }
            finally
            {
                EnderecosServico.Api = api;
            }
        }
    }
}
