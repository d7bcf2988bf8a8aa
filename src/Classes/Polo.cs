namespace ImoCorretor.Classes
{
    /// <summary>
    /// A polo of the agency (central table polos): its name, lock and the MySQL server it uses.
    /// </summary>
    public class Polo
    {
        public int Id { get; set; }
        public string NomePolo { get; set; }
        public string Bloqueado { get; set; }
        public string BloqueadoMotivo { get; set; }
        public string NomeFantasia { get; set; }
        public string RazaoSocial { get; set; }
        public string Senha { get; set; }
        public string ServerMysql { get; set; }
        public string PortaMysql { get; set; }
        public string UserMysql { get; set; }
        public string DatabaseMysql { get; set; }
        public string PassMysql { get; set; }
    }
}
