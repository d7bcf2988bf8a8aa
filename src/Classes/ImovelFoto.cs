/*
 * A plain settable photo record with no logic; its strings start null and its ints start at zero.
 */
namespace ImoCorretor.Classes
{
    public class ImovelFoto
    {
        public int IdFoto { get; set; }
        public int IdImovel { get; set; }
        public string CodigoImovel { get; set; }
        public string NomeFoto { get; set; }
        public string UrlFoto { get; set; }
        public string Status { get; set; }
        public int Ordem { get; set; }
        /// <summary>
        /// EnviarSite and Excluido are strings rather than bools, so any text is accepted.
        /// </summary>
        public string EnviarSite { get; set; }
        public string Excluido { get; set; }
        public string TituloGrupo { get; set; }
        public int PosicaoFoto { get; set; }
    }
}
