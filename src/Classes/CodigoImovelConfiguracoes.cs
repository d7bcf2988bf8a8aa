namespace ImoCorretor.Classes
{
    /// <summary>
    /// A rule of codigo_imovel_configuracoes: how the reference code of a new report is made for
    /// a sector, type, sub-type and category (prefix, bedrooms or not, id, suffix).
    /// </summary>
    public class CodigoImovelConfiguracoes
    {
        public string setor { get; set; }
        public string tipo { get; set; }
        public string subtipo { get; set; }
        public string categoria { get; set; }
        public string lancamento_normal { get; set; }
        public string prefixo_codigo_imovel { get; set; }
        public string numero_quartos_faz_parte_codigo { get; set; }
        public string sufixo_codigo_imovel { get; set; }
    }
}
