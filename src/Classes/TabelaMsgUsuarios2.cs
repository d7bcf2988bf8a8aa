namespace ImoCorretor.Classes
{
    /// <summary>
    /// An attendance of the period list, with the channel it came by.
    /// </summary>
    public class TabelaMsgUsuarios2 : TabelaMsgUsuarios
    {
        public string MeioContato { get; set; }
    }
}
