/*
 * Changes a network adapter's IP address through WMI from the command line. Main takes an old and
 * a new address and passes them to ChangeIpAddress. That method walks every adapter configuration
 * and calls EnableStatic on each IP-enabled one whose first address equals the old one. Errors are
 * printed to the console rather than thrown.
 */
using System;
using System.Management;
using System.Windows.Forms;


namespace ip_cfg
{
    
    public class IpAddressChanger : System.Windows.Forms.Form
	{
        /// <summary>
        /// Compares only the first address of each adapter. Every adapter that matches is changed,
        /// until one fails.
        /// </summary>
        public void ChangeIpAddress(string old_ip, string new_ip)
        {
            ManagementClass objMC = new ManagementClass("Win32_NetworkAdapterConfiguration");
            // GetInstances returns one configuration object per adapter, including adapters that
            // are disabled.
            ManagementObjectCollection objMOC = objMC.GetInstances();

            int interface_count = 1;
            foreach (ManagementObject objMO in objMOC)
            {
                if ((bool)objMO["IPEnabled"])
                {
                    String[] current_ip = (string[])objMO["IPAddress"];

                        if (current_ip != null && (! current_ip[0].Equals("0.0.0.0")))
                        {
                            if (current_ip[0].Equals(old_ip))
                            {
                            Console.WriteLine("Found interface {0} change to {1}",old_ip, new_ip);
                            // IP and subnet Mask Setting

                            try
                            {
                                ManagementBaseObject newIP = objMO.GetMethodParameters("EnableStatic");
          
                                newIP["IPAddress"] = new string[] { new_ip };
                                // The first address's mask is passed with the new address, so only
                                // the address changes; EnableStatic pairs masks with addresses by
                                // position.
                                newIP["SubnetMask"] = new string[] { ((string[])objMO["IPSubnet"])[0] };

                                // ReturnValue comes back boxed, so it is unboxed as uint. A value
                                // of 0 means success.
                                uint result = (uint)objMO.InvokeMethod("EnableStatic", newIP, null)["ReturnValue"];
                                // 1 is success with a reboot.
                                if (result > 1)
                                    throw new Exception("EnableStatic returned " + result);
                                Console.WriteLine("Changed!!!");

                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Unable to Set IP : "+e.Message);
                                // Returning after the first failure leaves any later matching
                                // adapters unchanged.
                                return;
                            }

                                interface_count++;
                            }
                        }
                }
            }
        }
        
    }

    static class ip_cfg
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
			IpAddressChanger obj =  new IpAddressChanger();
            
            
            // With fewer than two arguments, the program prints the count and exits. Arguments
            // after the second are ignored.
            if (args.Length < 2)
            {
                Console.WriteLine("No arguments {0}", args.Length);
                return;
            }
            
            Console.WriteLine("Accepting arguments {0} {1}", args[0], args[1]);

            obj.ChangeIpAddress(args[0], args[1]);
        }

    }
}
