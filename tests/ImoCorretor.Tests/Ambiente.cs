/*
 * Builds the one environment that every test class in the "app" collection shares. The constructor
 * drops and recreates two databases and fills them from the SQL scripts. It starts the web service
 * stub as a child process on port 5091 and waits until the stub answers. It then points
 * EnderecosServico at the stub and creates the Plataforma and the Tela. Tests seed rows with
 * Executar, install a fresh Application with NovoApp, poll the drawn screen with EsperarTela and
 * poll values the app writes in the background with Consultar. Dispose kills the service process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using ImoCorretor.Classes;
using ImoCorretor.Host;
using MySqlConnector;
using Xamarin.Forms;
using Xunit;

namespace ImoCorretor.Tests
{
    /// <summary>
    /// What every test runs on: fresh databases made from database/schema.sql and
    /// stubs/WebService/central.sql, the web service stand-in on 127.0.0.1, and the host's platform
    /// (one per process, as Xamarin.Forms keeps it in statics).
    /// </summary>
    public class Ambiente : IDisposable
    {
        public const string BancoPolo = "imo_teste_polo";
        public const string BancoCentral = "imo_teste_central";
        const string Conexao = "Server=127.0.0.1;Port=3306;User ID=imocorretor;Password=imocorretor;AllowUserVariables=true";
        const string ConexaoCentral = Conexao + ";Database=" + BancoCentral;

        public Plataforma Plataforma { get; }
        /// <summary>
        /// The Guid makes the properties file new for each run, so no earlier run's Properties are
        /// read back.
        /// </summary>
        public string ArquivoPropriedades { get; } = Path.Combine(Path.GetTempPath(), "imocorretor-testes-" + Guid.NewGuid() + ".json");
        public string Raiz { get; }
        public string Configuracao { get; }
        public Tela Tela { get; }
        readonly Process servico;

        public Ambiente()
        {
            // Walks up from the test binaries one folder at a time until it reaches the folder
            // that holds ImoCorretor.sln.
            string raiz = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(raiz, "ImoCorretor.sln")))
                raiz = Path.GetDirectoryName(raiz);
            Raiz = raiz;
            // Dropping first means each run starts from empty databases, whatever an earlier run
            // left in them.
            Executar("DROP DATABASE IF EXISTS " + BancoPolo + "; CREATE DATABASE " + BancoPolo + " CHARACTER SET utf8mb4;"
                + "DROP DATABASE IF EXISTS " + BancoCentral + "; CREATE DATABASE " + BancoCentral + " CHARACTER SET utf8mb4;");
            Executar(File.ReadAllText(Path.Combine(raiz, "database", "schema.sql")), BancoPolo);
            Executar(File.ReadAllText(Path.Combine(raiz, "stubs", "WebService", "central.sql")), BancoCentral);

            // Takes the build configuration from the output path, e.g. .../bin/Debug/net10.0/
            // gives .../bin/Debug/net10.0, then .../bin/Debug, then Debug. The service DLL is then
            // loaded from that same configuration.
            string configuracao = Configuracao = Path.GetFileName(Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/')));
            var inicio = new ProcessStartInfo("dotnet", Path.Combine(raiz, "stubs", "WebService", "bin", configuracao, "net10.0", "WebService.dll") + " --urls http://127.0.0.1:5091")
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // The stub reads this for TipoConsulta=Polos, the CEP route and the REST route, so all
            // of them use the test central database.
            inicio.Environment["CENTRAL_CONNECTION"] = ConexaoCentral;
            servico = Process.Start(inicio);
            // Starts reading the redirected output and error streams asynchronously so that the
            // child's pipes are drained.
            servico.BeginOutputReadLine();
            servico.BeginErrorReadLine();
            var cliente = new HttpClient();
            // Any HTTP answer ends the wait, even an error status; only a thrown exception
            // retries. Failures at i = 0..99 sleep 200 ms each (about 20 s in all), and the 101st
            // failure escapes the filter and fails the constructor.
            for (int i = 0; ; i++)
            {
                try { cliente.GetAsync("http://127.0.0.1:5091/ws/00000000/json/").Wait(); break; }
                catch (Exception) when (i < 100) { Thread.Sleep(200); }
            }

            // All three service addresses point at the one stub process.
            EnderecosServico.WebService = "http://127.0.0.1:5091/retornos_json/";
            EnderecosServico.Cep = "http://127.0.0.1:5091/";
            EnderecosServico.Api = "http://127.0.0.1:5091/";
            Plataforma = new Plataforma(ArquivoPropriedades);
            Tela = new Tela(Plataforma);
        }

        /// <summary>Runs sql on the test polo database (or another one).</summary>
        public void Executar(string sql, string banco = null)
        {
            // With banco null the connection has no default database, as the DROP/CREATE script
            // needs.
            using (var conexao = new MySqlConnection(Conexao + (banco != null ? ";Database=" + banco : "")))
            {
                conexao.Open();
                // The whole script, with all its statements, runs as one command.
                new MySqlCommand(sql, conexao).ExecuteNonQuery();
            }
        }

        /// <summary>The first value sql answers on the test polo database, once it equals esperado
        /// (or after limite seconds, whatever it is then).</summary>
        public string Consultar(string sql, string esperado = null, int limite = 10)
        {
            string valor;
            // The query runs at least once. It repeats only while esperado is given, differs from
            // the result and the deadline has not passed; Dormir always returns true, so it only
            // adds a 100 ms pause. With limite 10 that is roughly 100 polls at most.
            var fim = DateTime.Now.AddSeconds(limite);
            do
            {
                using (var conexao = new MySqlConnection(Conexao + ";Database=" + BancoPolo))
                {
                    conexao.Open();
                    valor = new MySqlCommand(sql, conexao).ExecuteScalar()?.ToString();
                }
            } while (esperado != null && valor != esperado && DateTime.Now < fim && Dormir());
            return valor;
        }

        static bool Dormir() { Thread.Sleep(100); return true; }

        /// <summary>A new app signed in to the test polo database, with the given Properties.</summary>
        public void NovoApp(params (string chave, object valor)[] propriedades)
        {
            Plataforma.Executar(() =>
            {
                // A new Application drops every Property an earlier test set.
                Application.Current = new Application();
                Application.Current.Properties["ServerMysql"] = "127.0.0.1";
                Application.Current.Properties["UserMysql"] = "imocorretor";
                Application.Current.Properties["PassMysql"] = "imocorretor";
                Application.Current.Properties["DatabaseMysql"] = BancoPolo;
                // These come after the connection defaults, so a caller can override any of them.
                foreach (var (chave, valor) in propriedades)
                    Application.Current.Properties[chave] = valor;
            });
        }

        /// <summary>The screen once it holds every text in textos (fails after limite seconds).</summary>
        public string EsperarTela(int limite, params string[] textos)
        {
            string tela = "";
            for (var fim = DateTime.Now.AddSeconds(limite); DateTime.Now < fim; Thread.Sleep(100))
            {
                tela = Tela.Desenhar();
                if (Array.TrueForAll(textos, t => tela.Contains(t)))
                    return tela;
            }
            // Assert.Fail throws, so the return below only satisfies the compiler.
            Assert.Fail("a tela não mostrou " + string.Join(", ", textos) + ":\n" + tela);
            return tela;
        }

        public void Dispose()
        {
            // Only the process is stopped; the test databases stay for inspection.
            servico.Kill();
        }
    }

    /// <summary>
    /// Every class marked [Collection("app")] gets this same Ambiente, and xUnit does not run those
    /// classes in parallel with each other.
    /// </summary>
    [CollectionDefinition("app")]
    public class ColecaoApp : ICollectionFixture<Ambiente> { }
}
