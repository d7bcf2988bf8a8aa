/*
 * Covers app start-up from the polo prompt through user login to the main menu, against a central
 * database of polos and a polo database of users and settings. Iniciar writes the properties file
 * and then builds a new App, which starts on the polo prompt when the file is empty and on the
 * login page when it already holds a polo. Propriedades rereads the file to see what the app
 * saved. The branches that end the app run in a child host process driven by text commands on its
 * standard input. The last theory renders pages whose content never changes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace ImoCorretor.Tests
{
    [Collection("app")]
    public class LoginTests
    {
        readonly Ambiente ambiente;

        public LoginTests(Ambiente ambiente)
        {
            this.ambiente = ambiente;
            // VELHO has bloqueado 'S' to trigger the blocked-polo alert. Both polos point at the
            // same test polo database, so logins after either one read the users seeded below.
            ambiente.Executar("DELETE FROM polos; INSERT INTO polos (polo, senha_polo_mobile, bloqueado, nome_fantasia, nome_completo, dados_servidor, dados_usuario, dados_base_dados, dados_senha) VALUES"
                + " ('SUL', 's3', 'N', 'IMOBILIÁRIA SUL', 'IMOBILIÁRIA SUL LTDA', '127.0.0.1', 'imocorretor', 'imo_teste_polo', 'imocorretor'),"
                + " ('VELHO', 'v1', 'S', 'VELHO', 'VELHO LTDA', '127.0.0.1', 'imocorretor', 'imo_teste_polo', 'imocorretor')", Ambiente.BancoCentral);
            // JOAO is an active manager. PEDRO is blocked and should see "Sem Acesso". ANA has
            // null setores_acesso, Observacao and perfil_corretor, to cover a user with no
            // sectors, role or profile. The configuracoes rows are the links the session is
            // expected to copy.
            ambiente.Executar("DELETE FROM usuario; DELETE FROM configuracoes;"
                + "INSERT INTO usuario (id, `Nome do Usuario`, senha_app_imogerencia, setor, setores_acesso, Observacao, bloqueado, ver_proprietario_venda, perfil_corretor) VALUES"
                + " (1, 'JOAO', '123', 'CORRETAGEM', 'TODOS', 'GERENTE', 'N', 'S', 'AVULSO'), (2, 'PEDRO', '789', 'CORRETAGEM', 'VENDA', 'CORRETOR', 'S', 'N', 'AVULSO'),"
                + " (3, 'ANA', '456', 'CORRETAGEM', NULL, NULL, 'N', 'N', NULL);"
                + "INSERT INTO configuracoes (identificacao, valor) VALUES ('LinkFotosImovelSite', 'http://site/'), ('CampoParaComplementoLinkFotosSite', 'Codigo'), ('FotosLaudosDiretorioURL', 'http://fotos/')",
                Ambiente.BancoPolo);
        }

        void Iniciar(string propriedades)
        {
            // The file must be written before the App is built, because the new App decides its
            // first page from it.
            File.WriteAllText(ambiente.ArquivoPropriedades, propriedades);
            ambiente.Plataforma.Executar(() => Application.Current = new App());
        }

        JObject Propriedades() => JObject.Parse(File.ReadAllText(ambiente.ArquivoPropriedades));

        [Fact]
        public void PrimeiroInicioPoloDepoisUsuarioAbreOMenuPrincipal()
        {
            Iniciar("{}");
            ambiente.EsperarTela(5, "AUTENTICAÇÃO DO POLO", "entrada1: []");
            ambiente.Tela.Digitar("entrada1", "SUL");
            ambiente.Tela.Digitar("entrada2", "s3");
            ambiente.Tela.Tocar("Ok");
            ambiente.EsperarTela(5, "=== Login ===", "lblEmpresa: IMOBILIÁRIA SUL LTDA");
            var polo = Propriedades();
            // After polo authentication the file holds the polo name plus the server and database
            // from its polos row.
            Assert.Equal(("SUL", "127.0.0.1", "imo_teste_polo"), ((string)polo["PoloNome"], (string)polo["ServerMysql"], (string)polo["DatabaseMysql"]));

            ambiente.Tela.Digitar("txtLogin", "JOAO");
            ambiente.Tela.Digitar("txtSenha", "errada");
            ambiente.Tela.Tocar("BtnLogin");
            // A wrong password brings an alert and leaves the login page usable for another try.
            ambiente.EsperarTela(5, "*** OPCOES: Usuário ou Senha INVÁLIDO");
            ambiente.Tela.Responder("OK");
            ambiente.Tela.Digitar("txtSenha", "123");
            ambiente.Tela.Tocar("BtnLogin");
            // The trailing "\n" after the label makes it end at nome_fantasia, so the longer
            // nome_completo "IMOBILIÁRIA SUL LTDA" would not match.
            string tela = ambiente.EsperarTela(10, "=== IMÓVEIS ===", "lblEmpresa: IMOBILIÁRIA SUL\n", "lblUsuarioLogado: JOAO", "lblSetor: Setor: TODOS", "lblFuncao: Função: GERENTE");
            // Imóveis is the selected entry (*) and Ficha Visitas is listed as inactive.
            Assert.Contains("menu: Imóveis [Imoveis] * | Atendimentos Clientes [Clientes] | Ficha Visitas (inativo) [FichaVisitas]", tela);
            // A successful login marks the user's row in the polo database with OCUPACAO "ENTROU
            // NO APP".
            Assert.Equal("ENTROU NO APP", ambiente.Consultar("SELECT OCUPACAO FROM usuario WHERE id=1", "ENTROU NO APP"));
            var sessao = Propriedades();
            // The session keeps the user id, the three settings copied from configuracoes, and the
            // role taken from the Observacao column.
            Assert.Equal(("1", "http://site/", "Codigo", "http://fotos/", "GERENTE"),
                ((string)sessao["IdUsuario"], (string)sessao["LinkFotosImovelSite"], (string)sessao["CampoParaComplementoLinkFotosSite"], (string)sessao["FotosLaudosDiretorioURL"], (string)sessao["UsuarioFuncao"]));

            ambiente.Tela.Ir("Fila");
            ambiente.EsperarTela(5, "=== Posição Corretor na Escala ===");
            ambiente.Tela.Ir("Clientes");
            ambiente.EsperarTela(5, "=== Atendimentos Clientes ===", "optConsultaSimples");
        }

        [Fact]
        public void UsuarioSemSetoresNemPerfilEntraEFiltraImoveis()
        {
            // The file already holds a polo, so the app skips the polo prompt and opens on the
            // login page.
            Iniciar("{\"PoloId\":1,\"PoloNome\":\"SUL\",\"PoloSenha\":\"s3\"}");
            ambiente.EsperarTela(5, "lblEmpresa: IMOBILIÁRIA SUL LTDA");
            ambiente.Tela.Digitar("txtLogin", "ANA");
            ambiente.Tela.Digitar("txtSenha", "456");
            ambiente.Tela.Tocar("BtnLogin");
            // With null sectors the label shows an empty value instead of the login failing.
            ambiente.EsperarTela(10, "=== IMÓVEIS ===", "lblUsuarioLogado: ANA", "lblSetor: Setor: \n", "lblTotalGeral: Total Imóveis listados: ");
            ambiente.Tela.Tocar("btnFiltro");
            // The broker picker lists the seeded users and ends with an empty option at index 3.
            ambiente.EsperarTela(5, "=== FILTROS ===", "comOpcionista1: OPCIONISTA <> {0:ANA | 1:JOAO | 2:PEDRO | 3:}");
            ambiente.Tela.Tocar("btnOk");
            ambiente.EsperarTela(10, "=== IMÓVEIS ===", "lblTotalGeral: Total Imóveis listados: ");
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SalvarLoginPreencheNoProximoInicio(bool salvar)
        {
            const string polo = "{\"PoloId\":1,\"PoloNome\":\"SUL\",\"PoloSenha\":\"s3\"}";
            Iniciar(polo);
            ambiente.EsperarTela(5, "lblEmpresa: IMOBILIÁRIA SUL LTDA");
            ambiente.Tela.Digitar("txtLogin", "JOAO");
            ambiente.Tela.Digitar("txtSenha", "123");
            if (salvar)
                ambiente.Tela.Alternar("btnSalvar");
            ambiente.Tela.Tocar("BtnLogin");
            ambiente.EsperarTela(10, "lblUsuarioLogado: JOAO");

            // Restarting without rewriting the file shows what the previous login saved into it.
            ambiente.Plataforma.Executar(() => Application.Current = new App());
            string tela = ambiente.EsperarTela(5, "lblEmpresa: IMOBILIÁRIA SUL LTDA");
            if (salvar)
                Assert.Contains("txtLogin: [JOAO]\nSenha\ntxtSenha: [123]\nbtnSalvar: [ligado]", tela);
            else
                Assert.Contains("txtSenha: [] (Informe a senha)\nbtnSalvar: [desligado]", tela);
        }

        /// <summary>The host as a phone runs it, in a child process: the branches that end the app.</summary>
        [Theory]
        [InlineData("{}", "entrada1 NENHUM|entrada2 x|tap Ok", "POLO não encontrado, tente novamente!", 0, null)]
        [InlineData("{}", "entrada1 VELHO|entrada2 v1|tap Ok", "ESTE POLO ESTÁ COM BLOQUEIO!", 0, null)]
        [InlineData("{\"PoloId\":1,\"PoloNome\":\"SUL\",\"PoloSenha\":\"s3\"}", "txtLogin PEDRO|txtSenha 789|tap BtnLogin", "*** OPCOES: Usuário Sem Acesso:   [USUÁRIO:PEDRO] [Setor: CORRETAGEM] [Função: CORRETOR] [OK]", 0, null)]
        [InlineData("{\"PoloId\":1,\"PoloNome\":\"SUL\",\"PoloSenha\":\"s3\"}", "tap BtnSair", null, 1, null)]
        [InlineData("{}", "tap btnSair", null, 1, "ImoCorretor.Views.SairApp")]
        public void OAppTerminaQuandoDeve(string propriedades, string comandos, string mensagem, int codigo, string pagina)
        {
            // Each run gets its own temporary properties file, so the child never touches the
            // shared one.
            string arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, propriedades);
            // The page name, when given, is passed as an argument so the host opens on that page.
            // With null the argument is empty.
            var inicio = new ProcessStartInfo("dotnet", Path.Combine(ambiente.Raiz, "stubs", "Host", "bin", ambiente.Configuracao, "net10.0", "Host.dll") + " " + pagina)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            // The child reads the web service address and the properties path from these
            // variables.
            inicio.Environment["IMO_WEBSERVICE"] = EnderecosServicoTeste;
            inicio.Environment["IMO_PROPRIEDADES"] = arquivo;
            var saida = new StringBuilder();
            using (var host = Process.Start(inicio))
            {
                // Output lines arrive on a separate thread, so appends to the buffer are
                // serialized with a lock.
                host.OutputDataReceived += (s, e) => { lock (saida) saida.AppendLine(e.Data); };
                host.BeginOutputReadLine();
                void Esperar(string texto)
                {
                    // Polls up to 200 times at 100 ms, about 20 seconds, then asserts, so a
                    // timeout reports the whole output.
                    for (int i = 0; i < 200 && !saida.ToString().Contains(texto); i++)
                        Thread.Sleep(100);
                    Assert.Contains(texto, saida.ToString());
                }
                // The host prints a "===" screen header once it is ready for commands.
                Esperar("===");
                foreach (var comando in comandos.Split('|'))
                    host.StandardInput.WriteLine(comando.StartsWith("tap") ? comando : "type " + comando);
                if (mensagem != null)
                {
                    Esperar(mensagem);
                    // The alert is answered so the app can carry on and exit.
                    host.StandardInput.WriteLine("answer OK");
                }
                var antes = DateTime.Now;
                // Up to 15 seconds to exit; the output becomes the failure message.
                Assert.True(host.WaitForExit(15000), saida.ToString());
                Assert.Equal(codigo, host.ExitCode);
                // Exits with code 1 must come at least 1.5 seconds after the last command.
                if (codigo == 1)
                    Assert.True(DateTime.Now - antes >= TimeSpan.FromSeconds(1.5));
            }
        }

        [Theory]
        [InlineData(typeof(Menu0), "BtnLogin: (Login)\nBtnSair: (SAIR)")]
        [InlineData(typeof(PaginaParaTestes), "=== PaginaParaTestes ===\n()")]
        [InlineData(typeof(Views.Atendimentos.FichaVisitaFormularioDados), "FICHA DE VISITA EM DESENVIMENTO!")]
        public void PaginasDeConteudoFixoMostramOQueTem(Type pagina, string conteudo)
        {
            ambiente.NovoApp();
            // Each page type is built through its parameterless constructor.
            ambiente.Plataforma.Executar(() => Application.Current.MainPage = (Page)Activator.CreateInstance(pagina));
            ambiente.EsperarTela(5, conteudo);
        }

        /// <summary>
        /// The child process gets the same web service address the tests use.
        /// </summary>
        static string EnderecosServicoTeste => ImoCorretor.Classes.EnderecosServico.WebService;
    }
}
