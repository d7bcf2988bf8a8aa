/*
 * Checks the broker queue page FilaCorretores against data seeded in BancoPolo. The constructor
 * reseeds the queue, message and ball tables before each test. Abrir starts a fresh app with the
 * given sector access and shows the page, and the tests then poll the rendered screen text through
 * EsperarTela. Counters must match today's rows in msg_usuarios and bola_atendimento, and the page
 * must reload by itself only while it is the main page.
 */
using System;
using ImoCorretor.Views.Atendimentos;
using Xamarin.Forms;
using Xunit;

namespace ImoCorretor.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, which these classes need because
    /// each resets shared tables and replaces MainPage.
    /// </summary>
    [Collection("app")]
    public class FilaCorretoresTests
    {
        readonly Ambiente ambiente;

        public FilaCorretoresTests(Ambiente ambiente)
        {
            this.ambiente = ambiente;
            // Rows go in out of position order, so the screen proves sorting by fila and then by
            // posicao; ANA's only message is two days old and must not be counted.
            ambiente.Executar("DELETE FROM fila_corretores; DELETE FROM msg_usuarios; DELETE FROM bola_atendimento;"
                + "INSERT INTO fila_corretores (setor, fila, posicao, nome_usuario) VALUES"
                + " ('CORRETAGEM','FILA B',1,'CARLA'), ('CORRETAGEM','FILA A',2,'BETO'), ('CORRETAGEM','FILA A',1,'ANA'), ('LOCAÇÃO','FILA L',1,'LUIZ');"
                + "INSERT INTO msg_usuarios (Para, setor, fila_corretor, `Data e Hora do Envio`, regra3) VALUES"
                + " ('BETO','CORRETAGEM','FILA A',NOW(),'N'), ('BETO','CORRETAGEM','FILA A',NOW(),'S'), ('ANA','CORRETAGEM','FILA A',NOW() - INTERVAL 2 DAY,'N'),"
                + " ('LUIZ','LOCAÇÃO','FILA L',NOW(),'N');"
                + "INSERT INTO bola_atendimento (setor, fila, data_hora, nome_usuario) VALUES ('CORRETAGEM','FILA B',NOW(),'CARLA');",
                Ambiente.BancoPolo);
        }

        /// <summary>
        /// The sector list becomes the UsuarioLogadoSetoresAcesso setting of a new app, and the
        /// page is returned so a test can put it back or read its lists.
        /// </summary>
        FilaCorretores Abrir(string setores)
        {
            ambiente.NovoApp(("UsuarioLogadoSetoresAcesso", setores));
            return ambiente.Plataforma.Executar(() => (FilaCorretores)(Application.Current.MainPage = new FilaCorretores()));
        }

        [Fact]
        public void MostraAFilaDoDiaPorSetorERecontaACada5Segundos()
        {
            Abrir("VENDA");
            string tela = ambiente.EsperarTela(15, "[0] 1º | - ANA");
            Assert.Contains("VENDA", tela);
            Assert.DoesNotContain("LOCAÇÃO", tela);
            // Indices keep counting across group headers, and BETO's 'N' and 'S' messages fill
            // separate counters.
            Assert.Contains("== FILA A\n  [0] 1º | - ANA | btnNormalLista: 0 | btnRegra3Lista: 0 | btnBolaLista: 0\n"
                + "  [1] 2º | - BETO | btnNormalLista: 1 | btnRegra3Lista: 1 | btnBolaLista: 0\n"
                + "  == FILA B\n  [2] 1º | - CARLA | btnNormalLista: 0 | btnRegra3Lista: 0 | btnBolaLista: 1", tela);
            Assert.Contains("btn1TotalVenda: 1\nbtn2TotalVenda: 1\nbtn3TotalVenda: 1", tela);

            // Nothing touches the page after this insert, so the new count can only come from the
            // page's own periodic reload.
            ambiente.Executar("INSERT INTO msg_usuarios (Para, setor, fila_corretor, `Data e Hora do Envio`, regra3) VALUES ('ANA','CORRETAGEM','FILA A',NOW(),'N')", Ambiente.BancoPolo);
            ambiente.EsperarTela(12, "[0] 1º | - ANA | btnNormalLista: 1", "btn1TotalVenda: 2");
        }

        [Fact]
        public void ORelogioParaEnquantoAFilaNaoApareceEVoltaComEla()
        {
            var fila = Abrir("VENDA");
            ambiente.EsperarTela(15, "btn1TotalVenda: 1\n");
            ambiente.Plataforma.Executar(() => Application.Current.MainPage = new ContentPage { Title = "OUTRA" });
            ambiente.EsperarTela(5, "=== OUTRA ===");
            ambiente.Plataforma.AguardarQuieto();
            var escondida = ambiente.Plataforma.Executar(() => fila.ItensListagemFilaVenda);
            // Six seconds outlasts a five-second reload period, so getting the same list instance
            // afterwards means no reload ran while the page was hidden.
            System.Threading.Thread.Sleep(6000);
            Assert.Same(escondida, ambiente.Plataforma.Executar(() => fila.ItensListagemFilaVenda));

            ambiente.Executar("INSERT INTO msg_usuarios (Para, setor, fila_corretor, `Data e Hora do Envio`, regra3) VALUES ('ANA','CORRETAGEM','FILA A',NOW(),'N')", Ambiente.BancoPolo);
            ambiente.Plataforma.Executar(() => Application.Current.MainPage = fila);
            ambiente.EsperarTela(12, "btn1TotalVenda: 2");
        }

        [Theory]
        [InlineData("LOCAÇÃO", false, true)]
        [InlineData("TODOS", true, true)]
        [InlineData("ADMINISTRATIVO", false, false)]
        public void OsSetoresDoUsuarioDizemQuaisFilasAparecem(string setores, bool venda, bool locacao)
        {
            Abrir(setores);
            string tela = ambiente.EsperarTela(15, "BOLA");
            if (locacao)
                tela = ambiente.EsperarTela(15, "== FILA L\n  [0] 1º | - LUIZ | btnNormalLista: 1");
            Assert.Equal(venda, tela.Contains("lstViewFilaVenda"));
            Assert.Equal(locacao, tela.Contains("lstViewFilaLocacao"));
        }
    }
}
