// Stand-in for the agency's web service (retornos_json/ConsultasGenericas.php), the public CEP
// service and the agency's REST API. ConsultasGenericas.php runs the posted SQL on the MariaDB
// server the form names (Host, User, Pass, Database, port 3306) and answers JSON;
// TipoConsulta=Polos runs it on this stand-in's own central database (central.sql).
// GET ws/<cep>/json/ answers an address from the central table ceps;
// GET atendimento/agrupadoStatus/<n>?dataVenda=MM/yyyy answers the attendances of a status group
// in a month from the central table atendimentos.
// Settings: CENTRAL_CONNECTION (the central database), --urls (where it listens).
using System.Globalization;
using System.Text.Json;
using MySqlConnector;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
string central = Environment.GetEnvironmentVariable("CENTRAL_CONNECTION")
    ?? "Server=127.0.0.1;Port=3306;User ID=imocorretor;Password=imocorretor;Database=imo_central";

app.MapPost("/retornos_json/ConsultasGenericas.php", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    string tipo = form["TipoConsulta"];
    string conexao = tipo == "Polos" ? central : new MySqlConnectionStringBuilder
    {
        Server = form["Host"], Port = 3306, UserID = form["User"], Password = form["Pass"], Database = form["Database"]
    }.ConnectionString;
    try
    {
        using var banco = new MySqlConnection(conexao + ";TreatTinyAsBoolean=false;AllowUserVariables=true;ConvertZeroDateTime=true;CharacterSet=utf8mb4");
        await banco.OpenAsync();
        using var comando = new MySqlCommand(form["Query"], banco);
        if (!string.IsNullOrEmpty(form["Parametros"]))
            foreach (var p in JsonDocument.Parse(form["Parametros"].ToString()).RootElement.EnumerateObject())
                comando.Parameters.AddWithValue("@" + p.Name, p.Value.ValueKind switch
                {
                    JsonValueKind.Null => null,
                    JsonValueKind.Number => p.Value.GetDecimal(),
                    _ => p.Value.ToString()
                });
        if (tipo == "InsertUpdateDelete")
        {
            int afetados = await comando.ExecuteNonQueryAsync();
            return Results.Json(new[] { new Dictionary<string, object> { ["registros_afetados"] = afetados, ["UltimoId"] = comando.LastInsertedId } });
        }
        return Results.Json(await Linhas(comando));
    }
    catch (Exception ex) when (ex is MySqlException || ex is JsonException || ex is InvalidOperationException)
    {
        return Results.Text(ex.Message, statusCode: 500);
    }
});

app.MapGet("/ws/{cep}/json", async (string cep) =>
{
    if (cep.Length != 8 || !cep.All(char.IsDigit))
        return Results.BadRequest();
    using var banco = new MySqlConnection(central);
    await banco.OpenAsync();
    using var comando = new MySqlCommand("SELECT cep, logradouro, complemento, bairro, localidade, uf, unidade, ibge, gia FROM ceps WHERE cep=@cep", banco);
    comando.Parameters.AddWithValue("@cep", cep.Substring(0, 5) + "-" + cep.Substring(5));
    var linhas = await Linhas(comando);
    return linhas.Count == 0 ? Results.Json(new { erro = true }) : Results.Json(linhas[0]);
});

// The agency's REST API as ListaAtendimentosPorSatus reads it: the attendances of a status group
// in the month dataVenda ("MM/yyyy"), from the central table atendimentos.
app.MapGet("/atendimento/agrupadoStatus/{grupo}", async (int grupo, string dataVenda) =>
{
    var mes = DateTime.ParseExact(dataVenda, "MM/yyyy", CultureInfo.InvariantCulture);
    using var banco = new MySqlConnection(central);
    await banco.OpenAsync();
    using var comando = new MySqlCommand("SELECT cliente_nome_completo, cliente_telefone1 FROM atendimentos"
        + " WHERE status_agrupado=@grupo AND data_venda >= @inicio AND data_venda < @fim ORDER BY id", banco);
    comando.Parameters.AddWithValue("@grupo", grupo);
    comando.Parameters.AddWithValue("@inicio", mes);
    comando.Parameters.AddWithValue("@fim", mes.AddMonths(1));
    var atendimentos = (await Linhas(comando)).Select(l => new
    {
        Cliente = new { NomeCompleto = l["cliente_nome_completo"], Telefone1 = l["cliente_telefone1"] }
    }).ToList();
    return Results.Json(new { Total = atendimentos.Count, Atendimentos = atendimentos });
});

app.Run();

// Every row as alias -> value as text (NULL -> null), the way the PHP service answers.
static async Task<List<Dictionary<string, string>>> Linhas(MySqlCommand comando)
{
    var linhas = new List<Dictionary<string, string>>();
    using var leitor = await comando.ExecuteReaderAsync();
    while (await leitor.ReadAsync())
    {
        var linha = new Dictionary<string, string>();
        for (int i = 0; i < leitor.FieldCount; i++)
            linha[leitor.GetName(i)] = leitor.IsDBNull(i) ? null : leitor.GetValue(i) switch
            {
                DateTime d => d.ToString(leitor.GetDataTypeName(i) == "DATE" ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                byte[] b => System.Text.Encoding.UTF8.GetString(b),
                IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
                object o => o.ToString()
            };
        linhas.Add(linha);
    }
    return linhas;
}
