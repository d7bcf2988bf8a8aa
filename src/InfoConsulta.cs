using ImoCorretor.Views.Atendimentos;

namespace ImoCorretor
{
    /// <summary>What a list page asks the API for: the status group, counted from 1.</summary>
    public class InfoConsulta
    {
        public int StatusAtendimentoAGRUPADO { get; set; }
    }

    public class ObjInfoConsulta : InfoConsulta
    {
        public ObjInfoConsulta(object interesse, Globals.StatusAtendimentoCorretor status, object endereco)
        {
            StatusAtendimentoAGRUPADO = (int)status + 1;
        }
    }

    /// <summary>What a list page shows: its query and the list it last loaded.</summary>
    public class InfoApresentacao
    {
        public InfoConsulta InfoConsulta { get; set; }
        public ListaAtendimentosPorSatus.ListaAtendimentos ListaAtendimentos { get; set; }
    }

    /// <summary>A client's interest in an attendance (only named by the list page).</summary>
    public class interesseAtendimento
    {
    }

    /// <summary>An address to narrow a query by (only named by the list page).</summary>
    public class Endereco
    {
    }
}
