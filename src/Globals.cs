using System;

namespace ImoCorretor
{
    /// <summary>
    /// State the attendance-by-status pages share: the status shown, its colour and the month
    /// ("MM/yyyy") the lists are read for.
    /// </summary>
    public static class Globals
    {
        public enum StatusAtendimento { AguardandoCorretor, EmAtendimento, Concluido, EmDisponiveis }

        public enum StatusAtendimentoCorretor { aguardandoCorretor, emAtendimento, Concluido, emPreAtendimento }

        public static string corDeFundo = "#2f5bd3";

        public static string PonteiroMesAno = MesAnoAtualCorretaString();

        public static string MesAnoAtualCorretaString()
        {
            return DateTime.Now.ToString("MM/yyyy");
        }
    }
}
