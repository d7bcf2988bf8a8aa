/*
 * Plain data holder with no logic. Its subclass TabelaMsgUsuarios2 is what the card buttons in
 * PaginaAtendimentos receive, and those buttons read Telefone1 to Telefone3, email_cliente and
 * codigo_imovel from it.
 */
using System;

namespace ImoCorretor.Classes
{
    /// <summary>
    /// A client attendance (a row of msg_usuarios with its client and broker), as the attendance
    /// lists read it; the phase fields come with the totals by stage.
    /// </summary>
    public class TabelaMsgUsuarios
    {
        public bool VisualizaObsFase { get; set; }
        public int OrdemFase { get; set; }
        public string IdentidicacaoFase { get; set; }
        public string DescricaoFase { get; set; }
        public string ObsFase { get; set; }
        public int IdMsgUsuario { get; set; }
        public string De { get; set; }
        /// <summary>
        /// Nullable, so a row without a send date holds null rather than a default date;
        /// DataRetorno below works the same way.
        /// </summary>
        public DateTime? data_envio { get; set; }
        public string Para { get; set; }
        public string NomeCliente { get; set; }
        public string email_cliente { get; set; }
        public string Msg { get; set; }
        public string Acesso { get; set; }
        public string codigo_imovel { get; set; }
        public string perfil_imovel { get; set; }
        public string origem_perfil { get; set; }
        public string telefones_retorno { get; set; }
        public DateTime? DataRetorno { get; set; }
        public string gerente { get; set; }
        public string Regra3 { get; set; }
        public string Setor { get; set; }
        public string status_retorno { get; set; }
        public string PerfilImovel { get; set; }
        public string OrigemPerfil { get; set; }
        public string PerfilEOrigem { get; set; }
        public int id_clientes { get; set; }
        /// <summary>
        /// Nullable like the dates, so a missing count stays null rather than 0.
        /// </summary>
        public int? DiasSemRetorno { get; set; }
        public string Equipe { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        public string Telefone3 { get; set; }
        /// <summary>
        /// Each visibility flag sits beside the value it pairs with; nothing here sets them, so
        /// each stays false until something assigns it.
        /// </summary>
        public bool Telefone1Visivel { get; set; }
        public bool Telefone2Visivel { get; set; }
        public bool Telefone3Visivel { get; set; }
        public bool MsgVisivel { get; set; }
        public bool CodigoImovelVisivel { get; set; }
        public bool EmailVisivel { get; set; }
    }
}
