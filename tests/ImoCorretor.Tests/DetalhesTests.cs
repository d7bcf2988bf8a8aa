/*
 * Tests the property details page against seeded rows. For each test the constructor empties the
 * three tables the page reads or writes. It then inserts three listings: AP10V is complete with a
 * photo, AP11V has no approver, and AP12V has an owner but no phones or email. The constructor
 * also records every request the Essentials stub receives. Abrir installs a new app with the given
 * login and permission and opens the page for a code. Each test then reads the drawn screen, taps
 * fields and answers dialogs through Tela, and checks the requests sent and the rows written.
 */
using System.Collections.Generic;
using ImoCorretor.Views.Imoveis;
using Xamarin.Forms;
using Xunit;

namespace ImoCorretor.Tests
{
    [Collection("app")]
    public class DetalhesTests
    {
        readonly Ambiente ambiente;
        /// <summary>
        /// Receives the request text of each SMS, call, e-mail or link, in the order the app sends
        /// them; xUnit builds a new instance for each test, so each test's list starts empty.
        /// </summary>
        readonly List<string> pedidos = new List<string>();

        public DetalhesTests(Ambiente ambiente)
        {
            this.ambiente = ambiente;
            // AP11V's aprovado_por is NULL, the case CodigoSemImovelAprovadoNaoMostraNada covers;
            // AP12V has NULL phones and email, the case DonoSemTelefonesNemEmailAindaAbreAsOpcoes
            // covers.
            ambiente.Executar("DELETE FROM imoveis_venda; DELETE FROM foto_imoveis; DELETE FROM historico_alteracoes;"
                + "INSERT INTO imoveis_venda (id, Codigo, setor, Operacao, Tipo, subtipo, categoria, Endereco, endereco_numero, Bairro, `Valor Aluguel`, Piscina, exclusividade, Sauna,"
                + " `Condicoes de Venda`, saldo_divida, valor_mensal_divida, qtd_parcelas_restantes_divida, ultima_parcela_divida, contato, Proprietario,"
                + " `Telefone Residencia`, `Telefone Celular`, `Telefone Comercial`, email, opcionista1, aprovado_por)"
                + " VALUES (10, 'AP10V', 'CORRETAGEM', 'P/VENDA', 'APARTAMENTO', 'LOFT', 'DUPLEX', 'RUA A', '100', 'CENTRO', 250000, 'SIM', 'NÃO', NULL,"
                + " 'ACEITA PROPOSTA', 1000, 100, 10, '2027-01-05', 'SÍNDICO ZÉ', 'ANA DONA', '2122223333', '21988887777', '2133334444', 'dona@exemplo.com', 'MARIA', 'JOAO'),"
                + " (11, 'AP11V', 'CORRETAGEM', 'P/VENDA', 'CASA', '', '', 'RUA B', '1', 'CENTRO', 1, '', '', '', '', 0, 0, 0, NULL, '', '', '', '', '', '', '', NULL),"
                + " (12, 'AP12V', 'CORRETAGEM', 'P/VENDA', 'CASA', '', '', 'RUA C', '2', 'CENTRO', 1, '', '', '', '', 0, 0, 0, NULL, '', 'SEM CONTATO', NULL, NULL, NULL, NULL, 'JOAO', 'JOAO');"
                + "INSERT INTO foto_imoveis (codigo_imovel, nome_foto, ordem, excluido) VALUES ('AP10V', 'sala.jpg', 1, 'N');",
                Ambiente.BancoPolo);
            Xamarin.Essentials.DeviceRequests.Received += pedidos.Add;
        }

        /// <summary>
        /// login goes to Login and verTodos to PoderVerProprietarioTodosImoveis; esperado lists the
        /// texts to wait for, up to 10 seconds.
        /// </summary>
        string Abrir(string codigo, string login = "JOAO", string verTodos = "N", params string[] esperado)
        {
            ambiente.NovoApp(("UsuarioLogadoSetoresAcesso", "TODOS"), ("FotosLaudosDiretorioURL", "http://fotos/"), ("UsuarioVerProprietario", "S"),
                ("PoderVerProprietarioTodosImoveis", verTodos), ("Login", login), ("UsuarioPerfilImovel", "AVULSO"));
            ambiente.Plataforma.Executar(() => Application.Current.MainPage = new NavigationPage(new ImovelDetalhes(codigo)));
            return ambiente.EsperarTela(10, esperado);
        }

        [Fact]
        public void MostraOImovelAprovadoComCondicoesDeVendaEFotos()
        {
            string tela = Abrir("AP10V", "JOAO", "N", "=== Detalhes Ref.: AP10V ===", "[imagem http://fotos/sala.jpg]");
            // The seeded 1000, 100, 10 and 2027-01-05 must appear as R$ 1,000.00, R$ 100.00, 10
            // and 05/01/2027.
            Assert.Contains("TxtSaldoDivida: Saldo Dívida: R$ 1,000.00\nTxtValorMensalDivida: Valor Mensal Dívida: R$ 100.00\n"
                + "TxtParcelasRestantes: Parcelas Restantes: 10\nTxtUltimaParcela: Data Última Parcela: 05/01/2027", tela);
            Assert.Contains("TxtObservacoesCondicoesVenda: Obs.para Venda: ACEITA PROPOSTA", tela);
            Assert.Contains("SÍNDICO ZÉ", tela);
            Assert.DoesNotContain("TxtObservacoesCondicoesLocacao", tela);
            // JOAO without the permission must not see the owner, while the contact SÍNDICO ZÉ is
            // shown.
            Assert.DoesNotContain("ANA DONA", tela);

            // Tapping item 0 of the photo carousel must open the photo page for the listing.
            ambiente.Tela.Tocar("carListaFotos", 0);
            ambiente.EsperarTela(5, "=== 1 fotos - Ref.: AP10V ===");
        }

        [Fact]
        public void CodigoSemImovelAprovadoNaoMostraNada()
        {
            Abrir("AP11V", "JOAO", "S", "=== ImovelDetalhes ===");
            // Waits for the app to settle before asserting that something is absent, so that a
            // late load cannot slip past the check.
            ambiente.Plataforma.AguardarQuieto();
            Assert.DoesNotContain("RUA B", ambiente.Tela.Desenhar());
        }

        /// <summary>
        /// JOAO is not opcionista1 and lacks the permission; "maria " is expected to match MARIA
        /// despite case and the trailing space; JOAO with S sees through the permission.
        /// </summary>
        [Theory]
        [InlineData("JOAO", "N", false)]
        [InlineData("maria ", "N", true)]
        [InlineData("JOAO", "S", true)]
        public void DonoSoParaQuemPodeVer(string login, string verTodos, bool ve)
        {
            string tela = Abrir("AP10V", login, verTodos, "=== Detalhes Ref.: AP10V ===", "[imagem");
            Assert.Equal(ve, tela.Contains("ANA DONA"));
        }

        /// <summary>
        /// The first case keeps the offered home number 2122223333; the second replaces it with
        /// 98888-7777. Both expect 55 and area code 21 in front and Olá escaped as Ol%C3%A1.
        /// </summary>
        [Theory]
        [InlineData("", "https://wa.me/552122223333?text=Ol%C3%A1")]
        [InlineData("98888-7777", "https://wa.me/5521988887777?text=Ol%C3%A1")]
        public void WhatsappAbreAConversaEDepoisAtualizaOStatus(string outroNumero, string conversa)
        {
            Abrir("AP10V", "JOAO", "S", "=== Detalhes Ref.: AP10V ===", "ANA DONA");
            ambiente.Tela.Tocar("TxtProprietarioTelefoneResidencial");
            ambiente.EsperarTela(5, "O que deseja fazer com número: 2122223333");
            ambiente.Tela.Responder("WHATSAPP");
            ambiente.EsperarTela(5, "entrada1: [2122223333]");
            if (outroNumero != "")
                ambiente.Tela.Digitar("entrada1", outroNumero);
            ambiente.Tela.Digitar("entrada2", "Olá");
            ambiente.Tela.Tocar("OK");
            ambiente.EsperarTela(5, "Após confirmar com o responsável o imóvel se encontra ?");
            Assert.Contains("ABRIR " + conversa, pedidos);
            ambiente.Tela.Responder("Vendido");
            ambiente.EsperarTela(5, "Atualização do IMÓVEL AP10V com STATUS: VENDIDO");
            ambiente.Tela.Responder("SIM");
            const string gravado = "VENDIDO|JOAO|1|ATUALIZAÇÃO DO IMÓVEL FEITA ATRAVÉS DO APLICATIVO MÓVEL - STATUS ANTERIOR: P/VENDA";
            // Polls until the row and its history match, because the write happens after the
            // dialog. data_atualizacao within the last minute yields 1.
            Assert.Equal(gravado, ambiente.Consultar("SELECT CONCAT_WS('|', Operacao, atualizado_por, data_atualizacao > NOW() - INTERVAL 1 MINUTE, (SELECT descricao FROM historico_alteracoes WHERE id_registro=10)) FROM imoveis_venda WHERE id=10", gravado));

            // a second change in the same visit names the status the first one wrote
            ambiente.Tela.Tocar("TxtProprietarioTelefoneComercial");
            ambiente.EsperarTela(5, "O que deseja fazer com número: 2133334444");
            ambiente.Tela.Responder("LIGAR");
            ambiente.EsperarTela(5, "Após confirmar com o responsável o imóvel se encontra ?");
            ambiente.Tela.Responder("Fora de Venda");
            ambiente.EsperarTela(5, "Atualização do IMÓVEL AP10V com STATUS: FORA DE VENDA");
            ambiente.Tela.Responder("SIM");
            const string segundo = "FORA DE VENDA|ATUALIZAÇÃO DO IMÓVEL FEITA ATRAVÉS DO APLICATIVO MÓVEL - STATUS ANTERIOR: VENDIDO";
            // The newest history row must name VENDIDO, the status the first change wrote, as the
            // previous status.
            Assert.Equal(segundo, ambiente.Consultar("SELECT CONCAT_WS('|', Operacao, (SELECT descricao FROM historico_alteracoes WHERE id_registro=10 ORDER BY id DESC LIMIT 1)) FROM imoveis_venda WHERE id=10", segundo));
        }

        [Fact]
        public void DonoSemTelefonesNemEmailAindaAbreAsOpcoes()
        {
            Abrir("AP12V", "JOAO", "N", "=== Detalhes Ref.: AP12V ===", "SEM CONTATO");
            foreach (var campo in new[] { "TxtProprietarioTelefoneResidencial", "TxtProprietarioTelefoneCelular", "TxtProprietarioTelefoneComercial" })
            {
                ambiente.Tela.Tocar(campo);
                // Two spaces after the colon, because the NULL phone shows as an empty number.
                ambiente.EsperarTela(5, "*** OPCOES: O que deseja fazer com número:  ");
                ambiente.Tela.Responder("CANCELA");
            }
            ambiente.Tela.Tocar("TxtProprietarioEmail");
            ambiente.Plataforma.AguardarQuieto();
            // Each CANCELA sends nothing, so only the e-mail with an empty address list is
            // recorded.
            Assert.Equal(new[] { "E-MAIL para  | assunto:  | " }, pedidos);
        }

        [Fact]
        public void SmsLigacaoEEmailChegamAoAparelho()
        {
            Abrir("AP10V", "JOAO", "S", "=== Detalhes Ref.: AP10V ===", "ANA DONA");
            foreach (var (campo, acao) in new[] { ("TxtProprietarioTelefoneCelular", "SMS"), ("TxtProprietarioTelefoneComercial", "LIGAR") })
            {
                ambiente.Tela.Tocar(campo);
                ambiente.EsperarTela(5, "O que deseja fazer com número");
                ambiente.Tela.Responder(acao);
                ambiente.EsperarTela(5, "Após confirmar com o responsável");
                ambiente.Tela.Responder("CANCELA");
            }
            ambiente.Tela.Tocar("TxtProprietarioEmail");
            ambiente.Plataforma.AguardarQuieto();
            // The SMS body is empty; answering CANCELA to the status question leaves Operacao at
            // P/VENDA.
            Assert.Equal(new[] { "SMS para 21988887777: ", "LIGAR para 2133334444", "E-MAIL para dona@exemplo.com | assunto:  | " }, pedidos);
            Assert.Equal("P/VENDA", ambiente.Consultar("SELECT Operacao FROM imoveis_venda WHERE id=10"));
        }
    }
}
