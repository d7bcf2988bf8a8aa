using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace ImoCorretor.Classes
{
    /// <summary>
    /// Posts SQL to the agency's web service (ConsultasGenericas.php) with the polo's MySQL
    /// server kept in Application.Current.Properties, and answers the JSON text it returns.
    /// A failed request answers its error text instead of throwing, so the callers' JSON
    /// parsing fails inside their own try blocks.
    /// </summary>
    public class WebServiceWill
    {
        public string Host = "";
        public string User = "";
        public string Pass = "";
        public string Database = "";

        public WebServiceWill()
        {
            if (Application.Current.Properties.ContainsKey("ServerMysql"))
            {
                Host = Application.Current.Properties["ServerMysql"]?.ToString() ?? "";
                User = Application.Current.Properties["UserMysql"]?.ToString() ?? "";
                Pass = Application.Current.Properties["PassMysql"]?.ToString() ?? "";
                Database = Application.Current.Properties["DatabaseMysql"]?.ToString() ?? "";
            }
        }

        /// <summary>
        /// Each query may name values as @nome; parametros carries them (nome, value), and the web
        /// service binds them.
        /// </summary>
        public Task<string> ConsultaWebServicePolos(string query, Dictionary<string, object> parametros = null)
        {
            return EnviaConsulta("Polos", query, parametros);
        }

        public Task<string> ConsultaGenericaWebService(string query, Dictionary<string, object> parametros = null)
        {
            return EnviaConsulta("Generica", query, parametros);
        }

        public Task<string> InsertUpdateDeleteWebService(string sql, Dictionary<string, object> parametros = null)
        {
            return EnviaConsulta("InsertUpdateDelete", sql, parametros);
        }

        /// <summary>
        /// The valor of configuracoes whose identificacao is campo, or "" when there is none.
        /// </summary>
        public async Task<string> BuscaParametroCampo(string campo)
        {
            string retorno = await EnviaConsulta("Generica", "SELECT id as Id, identificacao, valor FROM configuracoes WHERE identificacao=@campo",
                new Dictionary<string, object> { { "campo", campo } });
            try
            {
                var parametros = JsonConvert.DeserializeObject<Parametros[]>(retorno);
                return parametros?.FirstOrDefault()?.valor ?? "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Records one change (tipo "I", "A" or "E") of the row id of tabela in historico_alteracoes,
        /// with the signed-in user.
        /// </summary>
        public async Task FuncaoGravaHistoricoAlteracoes(string tipo, string tabela, int id, string texto)
        {
            string usuario = Application.Current.Properties.ContainsKey("Login") ? Application.Current.Properties["Login"]?.ToString() : null;
            await EnviaConsulta("InsertUpdateDelete",
                "INSERT INTO historico_alteracoes (tipo, tabela, id_registro, descricao, usuario, data_hora) VALUES (@tipo, @tabela, @id, @texto, @usuario, NOW())",
                new Dictionary<string, object> { { "tipo", tipo }, { "tabela", tabela }, { "id", id }, { "texto", texto }, { "usuario", usuario } });
        }

        private async Task<string> EnviaConsulta(string tipoConsulta, string query, Dictionary<string, object> parametros)
        {
            var tabela = new List<KeyValuePair<string, string>>();
            tabela.Add(new KeyValuePair<string, string>("Host", Host ?? ""));
            tabela.Add(new KeyValuePair<string, string>("User", User ?? ""));
            tabela.Add(new KeyValuePair<string, string>("Database", Database ?? ""));
            tabela.Add(new KeyValuePair<string, string>("Pass", Pass ?? ""));
            tabela.Add(new KeyValuePair<string, string>("TipoConsulta", tipoConsulta));
            tabela.Add(new KeyValuePair<string, string>("Query", query));
            if (parametros != null)
                tabela.Add(new KeyValuePair<string, string>("Parametros", JsonConvert.SerializeObject(parametros)));

            try
            {
                using var cliente = new HttpClient();
                cliente.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                using var resposta = await cliente.PostAsync(EnderecosServico.WebService + "ConsultasGenericas.php", new FormUrlEncodedContent(tabela));
                return await resposta.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
