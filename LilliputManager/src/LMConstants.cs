/*
 * Holds the PCO type codes that LilliputUtil.GetPCOTypeValue chooses from, and the default used
 * for the Lilliput timeout when no Lilliput_Timeout setting is configured.
 */
namespace LilliputManager
{
    public class LMConstants
    {
        // Valori dei comandi a Lilliput per il tipo PCO
        public const ushort
            KIT_pco_type_PCO1 = 1,
            KIT_pco_type_PCO2 = 2,
            KIT_pco_type_PCO3 = 3,
            KIT_pco_type_SuperNodo = 5,
            KIT_pco_type_CPP = 6,
            KIT_pco_type_PCOComp = 7,
            KIT_pco_type_PCO5 = 8,
            KIT_pco_type_PCO1_exp = 10,
            KIT_pco_type_PCO5plus = 12,
            KIT_pco_type_uPC2 = 13,
            KIT_pco_type_multi_blb = 100,
            KIT_pco_type_multi_bl2 = 200;

        // Lilliput timeout
        public const double LILLIPUT_TIMEOUT = 60;
    }
}
