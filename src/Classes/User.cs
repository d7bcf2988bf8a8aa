namespace ImoCorretor.Classes
{
    /// <summary>
    /// A user of the polo (table usuario) as the sign-in and the broker pickers read it.
    /// </summary>
    public class User
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Setor { get; set; }
        public string SetoresAcesso { get; set; }
        public string Funcao { get; set; }
        public string Bloqueado { get; set; }
        public string Online { get; set; }
        public string UsuarioVerProprietario { get; set; }
        public string PoderVerProprietarioTodosImoveis { get; set; }
        public string PerfilCorretor { get; set; }
        public string PoderAlterarLaudo { get; set; }
        public string FotosLaudosDiretorioURL { get; set; }
    }
}
