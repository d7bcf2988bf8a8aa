/*
 * Checks the attendance totals page against messages, users, phases and clients seeded in the polo
 * database. Abrir starts a new app with the user's role, sectors and login, opens
 * TotaisPorAtendimento and waits for the expected texts. The page offers a plain list plus totals
 * by phase, contact form, broker and receptionist, each of which can open the attendances behind a
 * row. A filter panel narrows every view. A pending-attendance badge is driven through
 * MessagingCenter.
 */
using ImoCorretor.Classes;
using ImoCorretor.Views.Atendimentos;
using Xamarin.Forms;
using Xunit;

namespace ImoCorretor.Tests
{
    [Collection("app")]
    public class TotaisPorAtendimentoTests
    {
        readonly Ambiente ambiente;

        public TotaisPorAtendimentoTests(Ambiente ambiente)
        {
            this.ambiente = ambiente;
            ambiente.Executar("DELETE FROM usuario; DELETE FROM msg_usuarios; DELETE FROM atendimento_cliente_fases; DELETE FROM clientes; DELETE FROM repique_clientes;"
                + "INSERT INTO usuario (`Nome do Usuario`, setor, Observacao, equipe) VALUES ('JOAO', 'CORRETAGEM', 'GERENTE', 'A'), ('PEDRO', 'CORRETAGEM', 'CORRETOR', 'B'), ('MARIA', 'LOCAÇÃO', 'CORRETOR', 'A');"
                + "INSERT INTO atendimento_cliente_fases (setor, ordem, identificacao_fase, descricao_fase, obs_fase) VALUES"
                + " ('CORRETAGEM', 1, 'NOVO', 'Novo contato', 'Ligar em 24h'), ('CORRETAGEM', 2, 'VISITA', 'Visita marcada', 'Confirmar'), ('LOCAÇÃO', 1, 'NOVO', 'Novo', 'Ligar');"
                + "INSERT INTO clientes (CODIGO, NOMEFIR) VALUES (1, 'CARLOS'), (2, 'BEATRIZ'), (3, 'DANIEL'), (4, 'ELISA');"
                + "INSERT INTO msg_usuarios (id, De, Para, id_clientes, `Nome Cliente`, SETOR, meio_contato, Acesso, `Status do Retorno`, status, `Telefone Para Retorno`, MSG, `Data e Hora do Envio`) VALUES"
                + " (1, 'ANA', 'JOAO', 1, 'CARLOS', 'CORRETAGEM', 'SITE', 'TELEFONE', 'NOVO', 'ATIVO', '21911112222', 'Quer comprar', NOW() - INTERVAL 1 MINUTE),"
                + " (2, 'ANA', 'PEDRO', 2, 'BEATRIZ', 'CORRETAGEM', 'SITE', 'WHATSAPP', 'VISITA', 'ATIVO', '21933334444', NULL, NOW()),"
                + " (3, 'BIA', 'PEDRO', 3, 'DANIEL', 'CORRETAGEM', 'PORTAL', 'TELEFONE', 'NOVO', 'ATIVO', '21955556666', NULL, NOW() - INTERVAL 2 MINUTE),"
                + " (4, 'ANA', 'MARIA', 4, 'ELISA', 'LOCAÇÃO', 'SITE', 'TELEFONE', 'NOVO', 'ATIVO', '21977778888', NULL, NOW()),"
                + " (5, 'ANA', 'JOAO', 1, 'CARLOS', 'CORRETAGEM', 'SITE', 'TELEFONE', 'NOVO', 'EXCLUIDO', '21911112222', NULL, NOW())",
                Ambiente.BancoPolo);
        }

        string Abrir(string funcao, string setores, string login, params string[] esperado)
        {
            ambiente.NovoApp(("UsuarioLogadoSetoresAcesso", setores), ("UsuarioFuncao", funcao), ("Login", login), ("FotosLaudosDiretorioURL", ""),
                ("UsuarioVerProprietario", "N"), ("PoderVerProprietarioTodosImoveis", "N"), ("UsuarioPerfilImovel", "AVULSO"));
            ambiente.Plataforma.Executar(() => Application.Current.MainPage = new NavigationPage(new TotaisPorAtendimento()));
            return ambiente.EsperarTela(10, esperado);
        }

        [Fact]
        public void ListaDoPeriodoComAcoesDoCartao()
        {
            // Gives CARLOS a property code and an e-mail so his card has every action to tap.
            ambiente.Executar("UPDATE msg_usuarios SET codigo_imovel='AP10V', email_cliente='carlos@exemplo.com' WHERE id=1", Ambiente.BancoPolo);
            var pedidos = new System.Collections.Generic.List<string>();
            Xamarin.Essentials.DeviceRequests.Received += pedidos.Add;
            string tela = Abrir("GERENTE", "TODOS", "JOAO", "LblTotalAtendimentos: Total de 3 atendimento(s)");
            Assert.Contains("ImagemTituloConsultaSimples: [imagem feliz36.png]", tela);
            // Cards come newest first by send time: id 2 (NOW), then id 1 (one minute back), then
            // id 3 (two minutes back).
            Assert.Matches(@"\[0\] ID: 2 .*BEATRIZ.*\n  \[1\] ID: 1 .*CARLOS.*\n  \[2\] ID: 3 .*DANIEL", tela);

            // Card 1 is CARLOS, id 1, so the phone tap targets his number.
            ambiente.Tela.Tocar("21911112222", 1);
            ambiente.EsperarTela(5, "O que deseja fazer com número: 21911112222");
            ambiente.Tela.Responder("LIGAR");
            ambiente.Tela.Tocar("carlos@exemplo.com", 1);
            ambiente.Plataforma.AguardarQuieto();
            // The call and the e-mail reach the device in tap order.
            Assert.Equal(new[] { "LIGAR para 21911112222", "E-MAIL para carlos@exemplo.com | assunto:  | " }, pedidos);
            ambiente.Tela.Tocar("AP10V", 1);
            ambiente.EsperarTela(5, "=== ImovelDetalhes ===");
        }

        [Fact]
        public void EtapasComTotaisENotasTambemNaListaComTag()
        {
            Abrir("GERENTE", "TODOS", "JOAO", "Total de 3 atendimento(s)");
            ambiente.Tela.Tocar("optTotaisPorStatus");
            // Novo contato counts 2 (ids 1 and 3) and Visita marcada counts 1 (id 2). Each phase
            // shows its obs_fase note.
            const string etapas = "  [0] Novo contato | 2 | varCellObsFase: Ligar em 24h\n  [1] Visita marcada | 1 | varCellObsFase: Confirmar";
            ambiente.EsperarTela(5, etapas);
            // The tagged-list view must show the same phase totals and notes.
            ambiente.Tela.Tocar("btnListaComTag");
            ambiente.EsperarTela(5, etapas);
        }

        /// <summary>
        /// SITE counts ids 1 and 2, PEDRO has ids 2 and 3, and BIA has only id 3. Each chosen row
        /// opens exactly one attendance, titled after the row.
        /// </summary>
        [Theory]
        [InlineData("optTotaisFormasAtendimento", "lstAtendimentoMeioContato", 2, "== SITE - 2", "SITE/WHATSAPP", "BEATRIZ")]
        [InlineData("optTotaisCorretor", "lstAtendimentoPorCorretor", 1, "== PEDRO - 2", "Corretor: PEDRO / PORTAL", "DANIEL")]
        [InlineData("optTotaisRecepcionista", "lstAtendimentoPorRecepcionista", 1, "== BIA - 1", "Recepcionista: BIA / PORTAL", "DANIEL")]
        public void TotaisAgrupadosAbremOsAtendimentosDaLinha(string aba, string lista, int linha, string grupo, string titulo, string cliente)
        {
            Abrir("GERENTE", "TODOS", "JOAO", "Total de 3 atendimento(s)");
            ambiente.Tela.Tocar(aba);
            ambiente.EsperarTela(5, grupo, "Total de 3 atendimento(s)");
            ambiente.Tela.Selecionar(lista, linha);
            string tela = ambiente.EsperarTela(5, "LblStatus: " + titulo, "Total de 1 cliente(s)");
            Assert.Contains("CLIENTE: " + cliente, tela);
            // Going back and selecting the same row again must reopen the list.
            ambiente.Tela.Voltar();
            ambiente.EsperarTela(5, grupo);
            ambiente.Tela.Selecionar(lista, linha);
            ambiente.EsperarTela(5, "LblStatus: " + titulo);
        }

        /// <summary>
        /// Choice 1 of GradeOpcaoVendaLocacao gives ELISA's LOCAÇÃO row, team choice 2 gives
        /// PEDRO's two rows, and broker choice 1 is JOAO. A CORRETOR sees only their own rows, and
        /// sectors LOCAÇÃO limit the page to ELISA.
        /// </summary>
        [Theory]
        [InlineData("GERENTE", "TODOS", "JOAO", "GradeOpcaoVendaLocacao", 1, "Total de 1 atendimento(s)", "ELISA")]
        [InlineData("GERENTE", "TODOS", "JOAO", "GradeOpcaoEquipe", 2, "Total de 2 atendimento(s)", "DANIEL")]
        [InlineData("GERENTE", "TODOS", "JOAO", "GradeCorretores", 1, "Total de 1 atendimento(s)", "CARLOS")]
        [InlineData("CORRETOR", "TODOS", "PEDRO", null, 0, "Total de 2 atendimento(s)", "BEATRIZ")]
        [InlineData("GERENTE", "LOCAÇÃO", "JOAO", null, 0, "Total de 1 atendimento(s)", "ELISA")]
        public void FiltroPorOperacaoEquipeCorretorEPapelDoUsuario(string funcao, string setores, string login, string grade, int escolha, string total, string cliente)
        {
            string tela = Abrir(funcao, setores, login, "atendimento(s)");
            ambiente.Tela.Tocar("lupa24.png");
            tela = ambiente.Tela.Desenhar();
            Assert.Equal(funcao != "CORRETOR", tela.Contains("GradeCorretores"));
            Assert.Equal(setores == "TODOS", tela.Contains("GradeOpcaoVendaLocacao"));
            if (grade != null)
            {
                // The broker grid fills after opening, so selection waits for JOAO at index 1.
                ambiente.EsperarTela(5, "[1] [imagem naoselecionado24.png] | JOAO");
                ambiente.Tela.Selecionar(grade, escolha);
            }
            ambiente.Tela.Tocar("btnOkFiltro");
            tela = ambiente.EsperarTela(5, "LblTotalAtendimentos: " + total);
            Assert.Contains("CLIENTE: " + cliente, tela);
        }

        [Fact]
        public void FiltroPorIdDatasNomeETelefone()
        {
            Abrir("CORRETOR", "TODOS", "PEDRO", "Total de 2 atendimento(s)");
            ambiente.Tela.Tocar("lupa24.png");
            ambiente.Tela.Digitar("TxtFiltroId", "2");
            ambiente.Tela.Tocar("btnOkFiltro");
            ambiente.EsperarTela(5, "LblTotalAtendimentos: Total de 1 atendimento(s)", "optTotaisPorStatus");
            ambiente.Tela.Tocar("optTotaisPorStatus");
            // With only id 2 left, Novo contato shows 0 instead of disappearing.
            ambiente.EsperarTela(5, "[0] Novo contato | 0", "[1] Visita marcada | 1");
            ambiente.Tela.Tocar("optTotaisRecepcionista");
            ambiente.EsperarTela(5, "== ANA - 1");

            ambiente.Tela.Tocar("lupa24.png");
            ambiente.Tela.Digitar("TxtFiltroId", "");
            // "5555" matches DANIEL's 21955556666 among PEDRO's rows.
            ambiente.Tela.Digitar("TxtFiltroTelefone", "5555");
            ambiente.Tela.Tocar("btnOkFiltro");
            // The totals tab stays selected after filtering, so the plain list has to be picked
            // again.
            ambiente.EsperarTela(5, "optConsultaSimples");
            ambiente.Tela.Tocar("optConsultaSimples");
            ambiente.EsperarTela(5, "LblTotalAtendimentos: Total de 1 atendimento(s)", "DANIEL");

            ambiente.Tela.Tocar("lupa24.png");
            // Setting the start date after the end date moves the end date up to the start date,
            // as the next assertion reads.
            ambiente.Tela.Data("txtDataIncial", System.DateTime.Today.AddDays(1));
            ambiente.Tela.Data("txtDataFinal", System.DateTime.Today);
            string tela = ambiente.Tela.Desenhar();
            Assert.Contains("txtDataFinal: " + System.DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"), tela);
            ambiente.Tela.Tocar("btnOkFiltro");
            // No seeded message is dated tomorrow, so the total drops to 0.
            ambiente.EsperarTela(5, "LblTotalAtendimentos: Total de 0 atendimento(s)");
            ambiente.EsperarTela(5, "optTotaisCorretor");
            ambiente.Tela.Tocar("optTotaisCorretor");
            tela = ambiente.EsperarTela(5, "Nenhum atendimento foi realizado!");
            // Broker totals show the empty message and no PEDRO group.
            Assert.DoesNotContain("== PEDRO", tela);
        }

        [Fact]
        public void FiltroPorIdComTodosOsCorretoresNosTotais()
        {
            // A manager filtering by id 3 keeps all brokers in the totals, so the contact form and
            // receptionist tabs show the single PORTAL and BIA row.
            Abrir("GERENTE", "TODOS", "JOAO", "Total de 3 atendimento(s)");
            ambiente.Tela.Tocar("lupa24.png");
            ambiente.Tela.Digitar("TxtFiltroId", "3");
            ambiente.Tela.Tocar("btnOkFiltro");
            ambiente.EsperarTela(5, "LblTotalAtendimentos: Total de 1 atendimento(s)", "optTotaisFormasAtendimento");
            ambiente.Tela.Tocar("optTotaisFormasAtendimento");
            ambiente.EsperarTela(5, "== PORTAL - 1");
            ambiente.Tela.Tocar("optTotaisRecepcionista");
            ambiente.EsperarTela(5, "== BIA - 1");
        }

        [Fact]
        public void AvisoDeAtendimentosPendentes()
        {
            Abrir("GERENTE", "TODOS", "JOAO", "Total de 3 atendimento(s)");
            // A Value of "4" shows the badge with that count; "0" removes it.
            ambiente.Plataforma.Executar(() => MessagingCenter.Send(new Message { Value = "4" }, "AtendimentosPendentes"));
            ambiente.EsperarTela(5, "btnAvisoCliente: (4)");
            ambiente.Plataforma.Executar(() => MessagingCenter.Send(new Message { Value = "0" }, "AtendimentosPendentes"));
            // The badge's absence can't be waited for as text, so the platform is first let go
            // idle before the screen is redrawn.
            ambiente.Plataforma.AguardarQuieto();
            Assert.DoesNotContain("btnAvisoCliente", ambiente.Tela.Desenhar());
        }
    }
}
