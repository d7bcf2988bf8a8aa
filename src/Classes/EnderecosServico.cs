namespace ImoCorretor.Classes
{
    /// <summary>
    /// Addresses of the services the app talks to. The host (or a test) may point them elsewhere
    /// before the first page opens.
    /// </summary>
    public static class EnderecosServico
    {
        /// <summary>Folder of the agency's web service (ConsultasGenericas.php).</summary>
        public static string WebService = "https://www.acme.example/retornos_json/";

        /// <summary>Root of the public CEP service (ws/&lt;cep&gt;/json/).</summary>
        public static string Cep = "https://viacep.com.br/";

        /// <summary>Root of the agency's REST API (controller/action/parameter), read by ASApi.</summary>
        public static string Api = "";
    }
}
