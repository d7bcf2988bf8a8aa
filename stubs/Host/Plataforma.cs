// Stand-in for the phone's platform under Xamarin.Forms (what Android gives the app): one UI
// thread with a message loop, timers, Application.Properties kept in a JSON file, system
// resources, and the alerts, action sheets and prompts the pages open, which wait for the
// person's answer (Responder). No pixels are drawn: Tela prints the screen as text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace ImoCorretor.Host
{
    public class Dialogo
    {
        public string Tipo;          // ALERTA, OPCOES or PERGUNTA
        public string Titulo;
        public string Mensagem;
        public List<string> Botoes = new List<string>();
        public Action<string> Responder;
    }

    public class Plataforma : IPlatformServices, ISystemResourcesProvider, IDeserializer
    {
        readonly BlockingCollection<Action> fila = new BlockingCollection<Action>();
        readonly Thread threadUi;
        readonly string arquivoPropriedades;
        int pendentes;
        int pedidos;  // the app's HTTP requests still waiting for their answer

        public ConcurrentQueue<Dialogo> Dialogos { get; } = new ConcurrentQueue<Dialogo>();
        public event Action<Exception> Erro;

        public Plataforma(string arquivoPropriedades)
        {
            this.arquivoPropriedades = arquivoPropriedades;
            threadUi = new Thread(Laco) { IsBackground = true, Name = "UI" };
            threadUi.Start();
            DiagnosticListener.AllListeners.Subscribe(new Observador<DiagnosticListener>(fonte =>
            {
                if (fonte.Name == "HttpHandlerDiagnosticListener")
                    fonte.Subscribe(new Observador<KeyValuePair<string, object>>(evento =>
                    {
                        if (evento.Key == "System.Net.Http.HttpRequestOut.Start")
                            Interlocked.Increment(ref pedidos);
                        else if (evento.Key == "System.Net.Http.HttpRequestOut.Stop")
                            Interlocked.Decrement(ref pedidos);
                    }));
            }));
            Executar(() =>
            {
                Device.PlatformServices = this;
                Device.Info = new Tela.InfoAparelho();
                DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
                DependencyService.RegisterSingleton<IDeserializer>(this);
                MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => Dialogos.Enqueue(new Dialogo
                {
                    Tipo = "ALERTA", Titulo = a.Title, Mensagem = a.Message,
                    Botoes = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToList(),
                    Responder = r => a.SetResult(r == a.Accept || (a.Accept == null && r != a.Cancel))
                }));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (p, a) => Dialogos.Enqueue(new Dialogo
                {
                    Tipo = "OPCOES", Titulo = a.Title,
                    Botoes = (a.Buttons ?? new string[0]).Concat(new[] { a.Destruction, a.Cancel }).Where(b => b != null).ToList(),
                    Responder = r => a.SetResult(r)
                }));
                MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (p, a) => Dialogos.Enqueue(new Dialogo
                {
                    Tipo = "PERGUNTA", Titulo = a.Title, Mensagem = a.Message,
                    Botoes = new[] { a.Accept, a.Cancel }.Where(b => b != null).ToList(),
                    Responder = r => a.SetResult(r == a.Cancel ? null : r)
                }));
            });
        }

        void Laco()
        {
            SynchronizationContext.SetSynchronizationContext(new ContextoUi(this));
            foreach (var acao in fila.GetConsumingEnumerable())
            {
                try { acao(); }
                catch (Exception ex) { Erro?.Invoke(ex); }
                finally { Interlocked.Decrement(ref pendentes); }
            }
        }

        class Observador<T> : IObserver<T>
        {
            readonly Action<T> acao;
            public Observador(Action<T> acao) { this.acao = acao; }
            public void OnNext(T valor) => acao(valor);
            public void OnError(Exception erro) { }
            public void OnCompleted() { }
        }

        class ContextoUi : SynchronizationContext
        {
            readonly Plataforma plataforma;
            public ContextoUi(Plataforma p) { plataforma = p; }
            public override void Post(SendOrPostCallback d, object state) => plataforma.BeginInvokeOnMainThread(() => d(state));
            public override void Send(SendOrPostCallback d, object state) => plataforma.Executar(() => d(state));
        }

        /// <summary>Runs acao on the UI thread and waits for it.</summary>
        public void Executar(Action acao)
        {
            if (Thread.CurrentThread == threadUi) { acao(); return; }
            var feito = new TaskCompletionSource<Exception>();
            BeginInvokeOnMainThread(() =>
            {
                try { acao(); feito.SetResult(null); }
                catch (Exception ex) { feito.SetResult(ex); }
            });
            var erro = feito.Task.Result;
            if (erro != null)
                throw new InvalidOperationException(erro.Message, erro);
        }

        public T Executar<T>(Func<T> funcao)
        {
            T resultado = default(T);
            Executar(() => { resultado = funcao(); });
            return resultado;
        }

        /// <summary>Waits until the UI thread has had nothing to do and no HTTP request was open for quieto ms (at most limite ms).</summary>
        public void AguardarQuieto(int quieto = 400, int limite = 10000)
        {
            var inicio = DateTime.Now;
            var ultimaAtividade = DateTime.Now;
            while ((DateTime.Now - inicio).TotalMilliseconds < limite)
            {
                Thread.Sleep(50);
                if (Volatile.Read(ref pendentes) > 0 || Volatile.Read(ref pedidos) > 0)
                    ultimaAtividade = DateTime.Now;
                else if ((DateTime.Now - ultimaAtividade).TotalMilliseconds >= quieto)
                    return;
            }
        }

        /// <summary>Makes the page live as a phone's screen does: platform enabled, then Appearing.</summary>
        public static void Mostrar(Page pagina)
        {
            if (pagina == null)
                return;
            var habilitado = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            if ((bool)habilitado.GetValue(pagina))
                return;
            habilitado.SetValue(pagina, true);
            typeof(Page).GetMethod("SendAppearing", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pagina, null);
        }

        // IPlatformServices
        public bool IsInvokeRequired => Thread.CurrentThread != threadUi;

        public void BeginInvokeOnMainThread(Action action)
        {
            Interlocked.Increment(ref pendentes);
            fila.Add(action);
        }

        public Ticker CreateTicker() => new Relogio(this);
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return string.Concat(md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Large: return 22;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 14;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// The theme is always Light here. On a phone, Xamarin.Forms reports the system's light or
        /// dark setting, so pages that use AppThemeBinding only ever show their light values.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        /// <summary>
        /// The cancellation token is not passed on, so cancelling does not stop the download here.
        /// The Android platform passes the token to its request.
        /// </summary>
        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => await new HttpClient().GetStreamAsync(uri);
        public IIsolatedStorageFile GetUserStoreForApplication() => new Armazenamento();
        public void OpenUriAction(Uri uri) => Xamarin.Essentials.Launcher.OpenAsync(uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => BeginInvokeOnMainThread(() =>
            {
                if (!callback())
                    timer.Dispose();
            }), null, interval, interval);
        }

        public string RuntimePlatform => Device.Android;
        public void QuitApplication() => Environment.Exit(0);
        /// <summary>
        /// Every view measures as 100 by 20 here, whatever its constraints. On a phone, the
        /// platform measures the native control, so layouts that size to their content come out
        /// differently.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));

        // ISystemResourcesProvider
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        // IDeserializer: Application.Properties in a JSON file (synchronous, so the UI thread never waits on itself)
        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            // Json.NET rebuilds each value from its JSON shape, with whole numbers as long and
            // objects as JObject. A property saved as int therefore comes back as long after a
            // restart, and a cast to int fails. The phone's serializer records each value's type
            // and keeps it.
            IDictionary<string, object> propriedades = File.Exists(arquivoPropriedades)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(arquivoPropriedades))
                : new Dictionary<string, object>();
            return Task.FromResult(propriedades);
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            File.WriteAllText(arquivoPropriedades, JsonConvert.SerializeObject(properties, Formatting.Indented));
            return Task.CompletedTask;
        }

        /// <summary>The app's own storage (image cache), in a folder under the temporary one.</summary>
        class Armazenamento : IIsolatedStorageFile
        {
            readonly string raiz = Path.Combine(Path.GetTempPath(), "imocorretor-armazenamento");
            string Caminho(string path) => Path.Combine(raiz, path);
            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Caminho(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Caminho(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Caminho(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Caminho(path))));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(Caminho(path), mode, access, share));
        }

        class Relogio : Ticker
        {
            readonly Plataforma plataforma;
            Timer timer;
            public Relogio(Plataforma p) { plataforma = p; }
            protected override void EnableTimer() =>
                timer = new Timer(_ => plataforma.BeginInvokeOnMainThread(() => SendSignals()), null, 16, 16);
            protected override void DisableTimer() => timer?.Dispose();
        }
    }
}
