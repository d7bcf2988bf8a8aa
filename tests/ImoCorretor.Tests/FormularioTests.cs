/*
 * Exercises the property record form ImovelFormularioDados in include, view and edit modes. The
 * constructor reseeds one CEP in BancoCentral, and the users, code rules and record 10 with its
 * photos and key movement in BancoPolo. It then starts an app logged in as JOAO and puts a
 * NavigationPage over a blank IMÓVEIS page, so a form pushed by Abrir shows that title again once
 * it closes. Responder answers a dialog, and avisosDeVolta counts the MsgFiltrosImoveis notices
 * sent when the form closes.
 */
using System;
using System.Linq;
using ImoCorretor.Views.Imoveis;
using Xamarin.Forms;
using Xunit;

namespace ImoCorretor.Tests
{
    [Collection("app")]
    public class FormularioTests
    {
        readonly Ambiente ambiente;
        /// <summary>
        /// Raised by the subscription made in the constructor; saving a new record must leave it at
        /// exactly 1.
        /// </summary>
        int avisosDeVolta;

        public FormularioTests(Ambiente ambiente)
        {
            this.ambiente = ambiente;
            // This is the only CEP, so 20040020 fills the address fields, while any other number,
            // such as 99999999, leaves them as typed.
            ambiente.Executar("DELETE FROM ceps; INSERT INTO ceps (cep, logradouro, bairro, localidade, uf) VALUES ('20040-020', 'Avenida Rio Branco', 'Centro', 'Rio de Janeiro', 'RJ')", Ambiente.BancoCentral);
            // JOAO may confer records and MARIA may not. Record 10's key movement stores user 2,
            // which the screen shows as MARIA. Photo ordem puts fachada before sala, and velha is
            // excluded.
            ambiente.Executar("DELETE FROM usuario; DELETE FROM imoveis_venda; DELETE FROM foto_imoveis; DELETE FROM movimentacao_chaves; DELETE FROM codigo_imovel_configuracoes;"
                + "INSERT INTO usuario (id, `Nome do Usuario`, senha_app_imogerencia, bloqueado, poder_conferir_laudo) VALUES (1, 'JOAO', '123', 'N', 'S'), (2, 'MARIA', '456', 'N', 'N');"
                + "INSERT INTO codigo_imovel_configuracoes (setor, tipo, prefixo_codigo_imovel, numero_quartos_faz_parte_codigo, sufixo_codigo_imovel) VALUES"
                + " ('CORRETAGEM', 'APARTAMENTO', 'ap', 'S', 'v'), ('CORRETAGEM', 'CASA', 'CA', 'N', '');"
                + "INSERT INTO imoveis_venda (id, Codigo, setor, Operacao, Tipo, subtipo, categoria, Cep, Endereco, endereco_numero,"
                + " Bairro, Proprietario, `Valor Aluguel`, opcionista1, opcionista2, opcionista3, opcionista4,"
                + " aprovado_por, chaves_numero, chaves_imovel, visita)"
                + " VALUES (10, 'AP10V', 'CORRETAGEM', 'P/VENDA', 'APARTAMENTO', 'LOFT', 'DUPLEX', '20040020', 'AVENIDA RIO BRANCO', '100', 'CENTRO',"
                + " 'ANA DONA', 250000, 'MARIA', '', '', '', 'JOAO', 5, 'Portaria', 'Ligar antes');"
                + "INSERT INTO foto_imoveis (codigo_imovel, nome_foto, ordem, excluido) VALUES ('AP10V', 'sala.jpg', 2, 'N'), ('AP10V', 'fachada.jpg', 1, 'N'), ('AP10V', 'velha.jpg', 0, 'S');"
                + "INSERT INTO movimentacao_chaves (tipo, registro_data, obs, setor, nome_usuario, numero_chave, codigo_imovel) VALUES ('EMPRÉSTIMO', '2026-03-04 10:22:00', 'Com o corretor', 'CORRETAGEM', 2, 5, 'AP10V');",
                Ambiente.BancoPolo);
            // With UsuarioVerProprietario S and PoderVerProprietarioTodosImoveis N, the view of
            // record 10, whose opcionista is MARIA and not JOAO, is expected to hide its owner.
            ambiente.NovoApp(("Login", "JOAO"), ("UsuarioLogadoSetoresAcesso", "TODOS"), ("UsuarioVerProprietario", "S"), ("PoderVerProprietarioTodosImoveis", "N"), ("FotosLaudosDiretorioURL", "http://fotos/"));
            ambiente.Plataforma.Executar(() =>
            {
                MessagingCenter.Subscribe<string>(this, "MsgFiltrosImoveis", s => avisosDeVolta++);
                Application.Current.MainPage = new NavigationPage(new ContentPage { Title = "IMÓVEIS" });
            });
        }

        /// <summary>
        /// Id 0 with INCLUINDO opens a blank form; an existing id with VISUALIZANDO opens that
        /// record read-only.
        /// </summary>
        void Abrir(int id, string modo, string esperado) =>
            ambiente.Plataforma.Executar(() => Application.Current.MainPage.Navigation.PushAsync(new ImovelFormularioDados(id, modo)));

        /// <summary>
        /// Returns the screen captured while the dialog was open, so the caller can check the whole
        /// message; AguardarQuieto lets the work behind OK finish before the next step.
        /// </summary>
        string Responder(string mensagem)
        {
            string tela = ambiente.EsperarTela(10, mensagem);
            Assert.True(ambiente.Tela.Responder("OK"));
            ambiente.Plataforma.AguardarQuieto();
            return tela;
        }

        [Fact]
        public void NovoLaudoValidaBuscaOCepGravaEGeraOCodigo()
        {
            Abrir(0, "INCLUINDO", "");
            ambiente.EsperarTela(10, "<Nenhum> ");
            var tela = ambiente.Tela;
            tela.Tocar("btnSalvar");
            Responder("ERRO: SETOR não foi escolhido!");

            // Situation options appear only once a sector is chosen, and the categories depend on
            // the subtype, hence the waits before choosing.
            tela.Escolher("optGrupoSetor", 0);
            ambiente.EsperarTela(5, "( ) VENDIDO");
            tela.Escolher("optGrupoSituacao", 0);
            tela.Escolher("optGrupoTipoImovel", 0);
            tela.Escolher("optGrupoSubTipoImovel", 1);
            ambiente.EsperarTela(5, "COBERTURA DUPLEX");
            tela.Escolher("optGrupoCategoria", 0);
            // An unknown CEP must keep the typed street; the known one typed next overwrites it.
            tela.Digitar("txtCep", "99999999");
            tela.Digitar("txtLogradouro", "Rua Sem Cep");
            ambiente.Plataforma.AguardarQuieto();
            Assert.Contains("txtLogradouro: [Rua Sem Cep]", tela.Desenhar());
            tela.Digitar("txtCep", "20040020");
            ambiente.EsperarTela(5, "txtLogradouro: [Avenida Rio Branco]", "txtBairro: [Centro]", "txtCidade: [Rio de Janeiro]", "txtEstado: [RJ]");
            tela.Digitar("endereco_numero", "200");
            tela.Digitar("NumeroQuartos", "3");
            // A two-digit residential number is rejected, and the field is left empty with its
            // placeholder.
            tela.Digitar("txtFixoResidencialProprietario", "21");
            Assert.Contains("txtFixoResidencialProprietario: [] (TELEFONE RESIDENCIAL)", tela.Desenhar());
            tela.Digitar("Proprietario", "Bia Dona");
            tela.Tocar("btnSalvar");
            Responder("VALOR DO IMÓVEL não foi informado!");
            // Typed with a dot as decimal separator; the saved value must be 350000.50.
            tela.Digitar("txtValor", "350000.5");
            tela.Escolher("comOpcionista2", 2);
            tela.Tocar("btnSalvar");

            // Prefix 'ap' and suffix 'v' come out uppercase around the room count and the new id,
            // so id 215 gives AP3215V; rooms are included because the rule's flag is 'S'.
            string dialogo = Responder("LAUDO CADASTRADO COM SUCESSO! - REF.: AP3");
            int id = int.Parse(ambiente.Consultar("SELECT max(id) FROM imoveis_venda"));
            Assert.Contains("LAUDO CADASTRADO COM SUCESSO! - REF.: AP3" + id + "V  [OK]", dialogo);
            ambiente.EsperarTela(5, "=== IMÓVEIS ===");
            Assert.Equal(1, avisosDeVolta);
            // Text fields are stored in uppercase, the chosen indices resolve to subtype
            // APARTAMENTO PADRÃO and category COBERTURA, and terreno_especial defaults to N.
            Assert.Equal("AP3" + id + "V|CORRETAGEM|P/VENDA|APARTAMENTO|APARTAMENTO PADRÃO|COBERTURA|AVENIDA RIO BRANCO|200|CENTRO|BIA DONA|350000.50|MARIA|N",
                ambiente.Consultar("SELECT CONCAT_WS('|', Codigo, setor, Operacao, Tipo, subtipo, categoria, Endereco, endereco_numero, Bairro, Proprietario, `Valor Aluguel`, opcionista2, terreno_especial) FROM imoveis_venda WHERE id=" + id));
        }

        /// <summary>
        /// With no rules the code is the bare id. Two exact rules split by lancamento_normal give
        /// LC or NC. A blank subtype and category still match the APARTAMENTO rule, which adds the
        /// 2 rooms. A sector-only rule wins over another sector's rule, and its suffix ' x ' is
        /// trimmed and uppercased.
        /// </summary>
        [Theory]
        [InlineData("", false, "{id}")]
        [InlineData("('CORRETAGEM', 'APARTAMENTO', 'APARTAMENTO PADRÃO', 'COBERTURA', 'S', 'lc', 'N', ''), ('CORRETAGEM', 'APARTAMENTO', 'APARTAMENTO PADRÃO', 'COBERTURA', 'N', 'nc', 'N', '')", true, "LC{id}")]
        [InlineData("('CORRETAGEM', 'APARTAMENTO', 'APARTAMENTO PADRÃO', 'COBERTURA', 'S', 'lc', 'N', ''), ('CORRETAGEM', 'APARTAMENTO', 'APARTAMENTO PADRÃO', 'COBERTURA', 'N', 'nc', 'N', '')", false, "NC{id}")]
        [InlineData("('CORRETAGEM', 'CASA', '', '', 'N', 'ca', 'N', ''), ('CORRETAGEM', 'APARTAMENTO', '', '', 'N', 'ap', 'S', 'v')", false, "AP2{id}V")]
        [InlineData("('CORRETAGEM', '', '', '', 'N', 'vd', 'N', ' x '), ('LOCAÇÃO', 'APARTAMENTO', '', '', 'N', 'LO', 'N', '')", false, "VD{id}X")]
        public void CodigoAutomaticoPelaRegraMaisJusta(string regras, bool lancamento, string codigo)
        {
            // Each case starts from an empty rule table.
            ambiente.Executar("DELETE FROM codigo_imovel_configuracoes;" + (regras == "" ? "" : "INSERT INTO codigo_imovel_configuracoes (setor, tipo, subtipo, categoria, lancamento_normal,"
                + " prefixo_codigo_imovel, numero_quartos_faz_parte_codigo, sufixo_codigo_imovel) VALUES " + regras), Ambiente.BancoPolo);
            Abrir(0, "INCLUINDO", "");
            ambiente.EsperarTela(10, "<Nenhum> ");
            var tela = ambiente.Tela;
            tela.Escolher("optGrupoSetor", 0);
            tela.Escolher("optGrupoSituacao", 0);
            tela.Escolher("optGrupoTipoImovel", 0);
            tela.Escolher("optGrupoSubTipoImovel", 1);
            tela.Escolher("optGrupoCategoria", 0);
            if (lancamento)
                tela.Alternar("cheLancamento");
            foreach (var (campo, valor) in new[] { ("txtCep", "11111111"), ("txtLogradouro", "RUA"), ("NumeroQuartos", "2"), ("Proprietario", "DONO"), ("txtValor", "1") })
                tela.Digitar(campo, valor);
            tela.Tocar("btnSalvar");
            string dialogo = Responder("LAUDO CADASTRADO COM SUCESSO!");
            string id = ambiente.Consultar("SELECT max(id) FROM imoveis_venda");
            // If the check fails, the message shows the dialog from its first "***" onward.
            Assert.True(dialogo.Contains("REF.: " + codigo.Replace("{id}", id) + "  [OK]"), dialogo.Substring(dialogo.IndexOf("***")));
        }

        [Fact]
        public void CamposVaziosOuComPontoNoCelularBrasileiroNaoDerrubamNemErramOValor()
        {
            var erros = new System.Collections.Generic.List<Exception>();
            // Exceptions reported by the platform are collected so the test can require that there
            // are none.
            ambiente.Plataforma.Erro += erros.Add;
            var cultura = ambiente.Plataforma.Executar(() => System.Globalization.CultureInfo.CurrentCulture);
            try
            {
                Abrir(0, "INCLUINDO", "");
                ambiente.EsperarTela(10, "<Nenhum> ");
                // pt-BR uses a comma as its decimal separator and is set only after the form has
                // loaded, so the dot in 350000.5 must survive that culture unchanged.
                ambiente.Plataforma.Executar(() => System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("pt-BR"));
                ambiente.Tela.Digitar("txtCep", null);
                ambiente.Tela.Digitar("txtCondominio", "");
                ambiente.Tela.Digitar("txtValor", "350000.5");
                ambiente.Plataforma.AguardarQuieto();
                Assert.Empty(erros);
                Assert.Contains("txtValor: [350000.5]\ntxtCondominio: []", ambiente.Tela.Desenhar());
            }
            finally
            {
                // Restores the culture on the platform and detaches the handler, so later tests in
                // the collection run unaffected.
                ambiente.Plataforma.Executar(() => System.Globalization.CultureInfo.CurrentCulture = cultura);
                ambiente.Plataforma.Erro -= erros.Add;
            }
        }

        [Fact]
        public void LaudoExistenteAbreSoParaLerEditarGravaOUpdate()
        {
            Abrir(10, "VISUALIZANDO", "");
            string tela = ambiente.EsperarTela(10, "=== REF.: AP10V ===", "Status: EMPRÉSTIMO");
            // In read-only mode, save is disabled and typing into a field is expected to throw
            // InvalidOperationException.
            Assert.Contains("btnSalvar: (SALVAR) desabilitado", tela);
            Assert.Contains("optGrupoSetor: {0:(o) VENDA | 1:( ) LOCAÇÃO}", tela);
            Assert.Contains("optGrupoSituacao: {0:(o) DISPONÍVEL | 1:( ) VENDIDO | 2:( ) FORA DE VENDA | 3:( ) SUSPENSO}", tela);
            Assert.Contains("optGrupoSubTipoImovel: {0:(o) LOFT", tela);
            Assert.Contains("optGrupoCategoria: {0:(o) DUPLEX", tela);
            Assert.Contains("comOpcionista1: OPCIONISTA 1 <MARIA>", tela);
            // Each photo URL is FotosLaudosDiretorioURL plus the file name, in ordem order, with
            // the excluded photo left out.
            Assert.Contains("carListaFotos: lista\n  [0] [imagem http://fotos/fachada.jpg]\n  [1] [imagem http://fotos/sala.jpg]\n", tela);
            Assert.Contains("TxtNumeroPainel: Número Chave no Painel: 5\nTxtLocalChaves: Local das Chaves: Portaria\nTxtVisita: Visita: Ligar antes\n"
                + "TxtStatusChaves: Status: EMPRÉSTIMO\nTxtDataUltimoMovimento: Data: 04/03/2026\nTxtReponsavelUltimoMovimento: Usuário: MARIA\nTxtObservacoesChaves: Observações: Com o corretor", tela);
            Assert.DoesNotContain("stkProprietario", tela);
            Assert.DoesNotContain("[ANA DONA]", tela);
            Assert.Throws<InvalidOperationException>(() => ambiente.Tela.Digitar("txtValor", "1"));

            ambiente.Tela.Tocar("carListaFotos", 1);
            ambiente.EsperarTela(5, "=== 2 fotos - Ref.: AP10V ===");
            ambiente.Tela.Voltar();

            ambiente.Tela.Tocar("btnEditar");
            ambiente.Tela.Digitar("txtValor", "500000");
            ambiente.Tela.Tocar("btnSalvar");
            ambiente.EsperarTela(5, "=== IMÓVEIS ===");
            // Saving an edit sets Status to transmitir, while keys, visit, code and opcionista
            // stay as they were.
            Assert.Equal("500000.00|transmitir|Portaria|Ligar antes|AP10V|MARIA",
                ambiente.Consultar("SELECT CONCAT_WS('|', `Valor Aluguel`, Status, chaves_imovel, visita, Codigo, opcionista1) FROM imoveis_venda WHERE id=10"));
        }

        [Fact]
        public void EnderecoRepetidoAvisaERecusaAGravacao()
        {
            Abrir(0, "INCLUINDO", "");
            ambiente.EsperarTela(10, "<Nenhum> ");
            ambiente.Tela.Escolher("optGrupoSetor", 0);
            // each field that loses focus runs the check; let each answer arrive before the next
            ambiente.Tela.Digitar("txtCep", "20040020");
            ambiente.EsperarTela(5, "txtBairro: [Centro]");
            ambiente.Plataforma.AguardarQuieto();
            // Record 10 sits at number 100 of the same street, so 101 passes, while 100 triggers
            // the warning and then refuses the save.
            ambiente.Tela.Digitar("endereco_numero", "101");
            ambiente.Plataforma.AguardarQuieto();
            Assert.DoesNotContain("ESTE ENDEREÇO JÁ ESTÁ CADASTRADO", ambiente.Tela.Desenhar());
            ambiente.Tela.Digitar("endereco_numero", "100");
            ambiente.EsperarTela(5, "ESTE ENDEREÇO JÁ ESTÁ CADASTRADO");
            ambiente.Tela.Tocar("btnSalvar");
            Responder("Endereço digitado já existe no cadastro!");
        }

        /// <summary>
        /// JOAO with his password is stamped with his name and today's date and stored in
        /// conferido_por. MARIA knows her password but lacks poder_conferir_laudo, and a wrong
        /// password fails as well; both leave conferido_por empty.
        /// </summary>
        [Theory]
        [InlineData("JOAO", "123", "JOAO 0")]
        [InlineData("MARIA", "456", null)]
        [InlineData("JOAO", "errada", null)]
        public void AConferenciaPedeUsuarioComPermissaoESenha(string usuario, string senha, string carimbo)
        {
            Abrir(10, "VISUALIZANDO", "");
            ambiente.EsperarTela(10, "=== REF.: AP10V ===", "Status: EMPRÉSTIMO");
            ambiente.Tela.Tocar("btnEditar");
            ambiente.Tela.Tocar("btnAutenticaConferencia");
            // The dialog opens already filled with the logged-in user.
            ambiente.EsperarTela(5, "CONFERÊNCIA LAUDO", "entrada1: [JOAO]");
            ambiente.Tela.Digitar("entrada1", usuario);
            ambiente.Tela.Digitar("entrada2", senha);
            ambiente.Tela.Tocar("Ok");
            // A null stamp means the login must be refused; otherwise " 0" in the stamp is
            // replaced by today's date in dd/MM/yyyy.
            if (carimbo == null)
                Responder("Usuário ou Senha INVÁLIDO");
            else
                ambiente.EsperarTela(5, "(CONFERÊNCIA)\n" + carimbo.Replace(" 0", " " + DateTime.Now.ToString("dd/MM/yyyy")));
            ambiente.Tela.Tocar("btnSalvar");
            ambiente.EsperarTela(5, "=== IMÓVEIS ===");
            // A null column counts as empty, so the failing cases pass whether conferido_por is
            // null or blank.
            Assert.Equal(carimbo?.Split(' ')[0] ?? "", ambiente.Consultar("SELECT conferido_por FROM imoveis_venda WHERE id=10") ?? "");
        }
    }
}
