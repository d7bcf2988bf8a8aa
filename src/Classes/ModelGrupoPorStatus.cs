namespace ImoCorretor.Classes
{
    /// <summary>A stage of the attendance funnel with the number of clients in it and its note.</summary>
    public class ModelGrupoPorStatus
    {
        public string VarDescricaoFase { get; set; }
        public int VarTotal { get; set; }
        public string VarObsFase { get; set; }
        public bool VarVisualizaObsFase { get; set; }
    }
}
