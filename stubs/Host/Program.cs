// Stand-in for the phone: starts the app's App class (or, when one is named on the command line,
// one page of the app alone, in a NavigationPage, given the enum values that follow the class name
// as its constructor's arguments) on the platform of Plataforma.cs, prints its screen
// (Tela.cs) whenever it changes, and reads a person's commands from stdin, one a line:
//   type NAME TEXT | tap NAME [ITEM] | toggle NAME [ITEM] | pick NAME INDEX | select NAME INDEX
//   date NAME yyyy-MM-dd | go ROUTE | back | answer TEXT | show | quit
// Settings (environment, or --name value arguments):
//   IMO_WEBSERVICE / --webservice    the agency's web service (default http://127.0.0.1:5080/retornos_json/)
//   IMO_CEP / --cep                  the CEP service (default http://127.0.0.1:5080/)
//   IMO_API / --api                  the agency's REST API (default http://127.0.0.1:5080/)
//   IMO_PROPRIEDADES / --propriedades the file that keeps Application.Properties (default propriedades.json)
//   IMO_FOTO / --foto                the picture the camera takes and the gallery gives (none: cancelled)
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using ImoCorretor.Classes;
using ImoCorretor.Host;
using Xamarin.Forms;

string Ajuste(string nome, string variavel, string padrao)
{
    int i = Array.IndexOf(args, "--" + nome);
    return i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable(variavel) ?? padrao;
}

EnderecosServico.WebService = Ajuste("webservice", "IMO_WEBSERVICE", "http://127.0.0.1:5080/retornos_json/");
EnderecosServico.Cep = Ajuste("cep", "IMO_CEP", "http://127.0.0.1:5080/");
EnderecosServico.Api = Ajuste("api", "IMO_API", "http://127.0.0.1:5080/");
Plugin.Media.CrossMedia.PictureFile = Ajuste("foto", "IMO_FOTO", null);
var posicionais = args.Where((a, i) => !a.StartsWith("--") && (i == 0 || !args[i - 1].StartsWith("--"))).ToList();
string paginaInicial = posicionais.FirstOrDefault();

var saida = new object();
void Escrever(string texto) { lock (saida) Console.Write(texto); }

var plataforma = new Plataforma(Ajuste("propriedades", "IMO_PROPRIEDADES", "propriedades.json"));
plataforma.Erro += ex => Escrever("ERRO: " + ex + "\n");
Xamarin.Essentials.DeviceRequests.Received += pedido => Escrever("APARELHO: " + pedido + "\n");
var tela = new Tela(plataforma);

plataforma.Executar(() =>
{
    if (paginaInicial == null)
        Application.Current = new ImoCorretor.App();
    else
    {
        var tipo = typeof(EnderecosServico).Assembly.GetType(paginaInicial ?? "") ?? throw new ArgumentException("página desconhecida: " + paginaInicial);
        Application.Current = new Application();
        var construtor = tipo.GetConstructors().First(c => c.GetParameters().Length == posicionais.Count - 1);
        var valores = construtor.GetParameters().Select((p, i) => Enum.Parse(p.ParameterType, posicionais[i + 1]));
        Application.Current.MainPage = new NavigationPage((Page)construtor.Invoke(valores.ToArray()));
    }
});

string ultimaTela = "";
void Atualizar(bool sempre)
{
    string agora = tela.Desenhar();
    if (sempre || agora != ultimaTela)
        Escrever(agora + "\n");
    ultimaTela = agora;
}

plataforma.AguardarQuieto();
Atualizar(true);
new Timer(_ => { try { Atualizar(false); } catch (Exception) { } }, null, 500, 500);

string linha;
while ((linha = Console.ReadLine()) != null)
{
    var partes = linha.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (partes.Length == 0)
        continue;
    try
    {
        switch (partes[0])
        {
            case "type": tela.Digitar(partes[1], partes.Length > 2 ? partes[2] : ""); break;
            case "tap":
                var palavras = linha.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).ToList();
                if (palavras.Count > 1 && int.TryParse(palavras[^1], out int item))
                    tela.Tocar(string.Join(" ", palavras.Take(palavras.Count - 1)), item);
                else
                    tela.Tocar(string.Join(" ", palavras));
                break;
            case "toggle": tela.Alternar(partes[1], partes.Length > 2 ? int.Parse(partes[2]) : (int?)null); break;
            case "pick": tela.Escolher(partes[1], int.Parse(partes[2])); break;
            case "select": tela.Selecionar(partes[1], int.Parse(partes[2])); break;
            case "date": tela.Data(partes[1], DateTime.ParseExact(partes[2], "yyyy-MM-dd", CultureInfo.InvariantCulture)); break;
            case "go": tela.Ir(partes[1]); break;
            case "back": tela.Voltar(); break;
            case "answer":
                if (!tela.Responder(linha.Trim().Length > 7 ? linha.Trim().Substring(7) : ""))
                    Escrever("(nenhuma pergunta aberta)\n");
                break;
            case "show": break;
            case "quit": return;
            default: Escrever("comandos: type NAME TEXT | tap NAME [ITEM] | toggle NAME [ITEM] | pick NAME INDEX | select NAME INDEX | date NAME yyyy-MM-dd | go ROUTE | back | answer TEXT | show | quit\n"); continue;
        }
    }
    catch (Exception ex)
    {
        Escrever("ERRO: " + (ex.InnerException ?? ex).Message + "\n");
    }
    plataforma.AguardarQuieto();
    Atualizar(partes[0] == "show");
}
