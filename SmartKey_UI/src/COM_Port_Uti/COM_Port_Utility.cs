/*
 * Reads the registry's HARDWARE\DeviceMap\SerialCOMM key for values named \Device\VCP0,
 * \Device\VCP1 and so on, up to one below the given limit. For each value read without error, it
 * stores the value and the port number parsed from it as a VCP_info in the returned list.
 */
using System;
using System.Collections;
using RegistryClass;
using Microsoft.Win32;
using System.Runtime.InteropServices;  // dll support
using SmartKey_UI;

namespace COM_Port_Uti
{
    public class COM_Port_Utility
    {
        public struct VCP_info
        {
            public string VCP_name;
            public int port_number;
        }

        public COM_Port_Utility()
        {
        }

        //=======================================================================================================
        //  get Available COMM port. This is aimed to get VCP port
        //=======================================================================================================
        public void Get_Available_VCP(int i_max_comp_port_test,out ArrayList VCP_ports )
        {

            clsRegistry reg = new clsRegistry();
            string s_temp;
            VCP_ports = new ArrayList();

            // A limit of zero or less skips the loop, so the caller gets an empty list.
            for (int i=0;i< i_max_comp_port_test;i++)
            {


                s_temp = reg.GetStringValue(Registry.LocalMachine, 
                                            "HARDWARE\\DeviceMap\\SerialCOMM",
                                            @"\Device\VCP"+i.ToString());

                // A read counts as found when clsRegistry leaves strRegError null; otherwise that
                // index is skipped.
                if (reg.strRegError == null)
                {
                    VCP_info vInfo;
                    vInfo.VCP_name = s_temp;
                    // Drops the first three characters, so a value of "COM12" gives "12" and port
                    // 12; Int32.Parse throws if the rest is not a number.
                    string aux_string = s_temp.Substring(3,s_temp.Length-3);
                    vInfo.port_number = Int32.Parse(aux_string);

                    VCP_ports.Add(vInfo);
                }
            }
        }
    }
}
