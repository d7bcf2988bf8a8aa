namespace ImoCorretor.Classes
{
    /// <summary>
    /// A line of the attendance totals: a channel (MeioContato) by access type, by broker or by
    /// receptionist, with its count and the grand total of the period.
    /// </summary>
    public class Atendimento
    {
        public string MeioContato { get; set; }
        public string TipoAcesso { get; set; }
        public int TotalTipoAcesso { get; set; }
        public string MeioContatoSimples { get; set; }
        public string Corretor { get; set; }
        public int TotalMeioContato { get; set; }
        public string CorretorSimples { get; set; }
        public int TotalGeral { get; set; }
        public bool FrameBotoesInvisivel { get; set; }
    }
}
