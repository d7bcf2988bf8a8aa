namespace ImoCorretor.Classes
{
    /// <summary>A choice of the operation filter (VENDA or LOCAÇÃO) with the sector it stands for.</summary>
    public class OpcaoVendaLocacao
    {
        public string ValorSelecao { get; set; }
        public string TextoSelecao { get; set; }
        public string ImageSelecao { get; set; }
    }
}
