namespace ImoCorretor.Classes
{
    /// <summary>A choice of the team filter.</summary>
    public class OpcaoEquipe
    {
        public string ValorSelecao { get; set; }
        public string TextoSelecao { get; set; }
        public string ImageSelecao { get; set; }
    }
}
