namespace ImoCorretor.Classes
{
    /// <summary>
    /// One broker of a queue (fila_corretores) with today's counts, as FilaCorretores reads it.
    /// </summary>
    public class CamposFilaCorretores
    {
        public string Setor { get; set; }
        public string Corretor { get; set; }
        public string DescricaoFila { get; set; }
        public int Posicao { get; set; }
        public int TotalAtendimentosNormais { get; set; }
        public int TotalAtendimentosRegra3 { get; set; }
        public int TomouBola { get; set; }
    }
}
