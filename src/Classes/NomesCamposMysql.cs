namespace ImoCorretor.Classes
{
    /// <summary>
    /// Ties a field of the report form (an Imovel property, NomeNoForm) to its column in the
    /// table NomeTabela (NomeNoBanco).
    /// </summary>
    public class NomesCamposMysql
    {
        public string NomeNoBanco { get; set; }
        public string NomeNoForm { get; set; }
        public string NomeTabela { get; set; }
    }
}
