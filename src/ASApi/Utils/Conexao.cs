using System;
using System.Net.Http;
using System.Threading.Tasks;
using ImoCorretor.Classes;

namespace ASApi.Utils
{
    /// <summary>Reads the agency's REST API (EnderecosServico.Api).</summary>
    public static class Conexao
    {
        /// <summary>
        /// GET &lt;Api&gt;/controller/action/parametro: whether it succeeded, and the body (or the
        /// error's message).
        /// </summary>
        public static async Task<(bool, string)> RecuperaDadosInternet(string controller, string action, string parametro)
        {
            try
            {
                using var cliente = new HttpClient();
                using var resposta = await cliente.GetAsync(EnderecosServico.Api + controller + "/" + action + "/" + parametro);
                return (resposta.IsSuccessStatusCode, await resposta.Content.ReadAsStringAsync());
            }
            catch (Exception ex)
            {
                return (false, ex.Message);
            }
        }
    }
}
