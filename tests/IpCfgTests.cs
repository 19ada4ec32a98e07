using System;
using System.IO;
using Xunit;

public class IpCfgTests
{
    const string Adapters = "Win32_NetworkAdapterConfiguration.txt";

    static string Run(string adapters, params string[] args)
    {
        File.WriteAllText(Adapters, adapters);
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Main receives args as its one string[] parameter, and its output lands in the
        // StringWriter set just before.
        typeof(ip_cfg.IpAddressChanger).Assembly.EntryPoint.Invoke(null, new object[] { args });
        return output.ToString();
    }

    [Fact]
    public void ChangesEveryEnabledAdapterWhoseFirstAddressIsOld()
    {
        string adapters = "IPEnabled=True IPAddress=192.0.2.10 IPSubnet=255.255.255.0\n"
            + "IPEnabled=True IPAddress=192.0.2.10,fe80::1 IPSubnet=255.255.0.0,64\n";
        string output = Run(adapters, "192.0.2.10", "192.0.2.20");
        // Both lines take the new address, and the second also drops fe80::1 and the 64 mask,
        // keeping only its first mask.
        Assert.Equal(adapters.Replace("192.0.2.10", "192.0.2.20").Replace(",fe80::1", "").Replace(",64", ""),
            File.ReadAllText(Adapters));
        Assert.Contains("Found interface 192.0.2.10 change to 192.0.2.20\nChanged!!!", output);
        Assert.EndsWith("EnableStatic returned 70\n", Run(adapters, "192.0.2.10", "192.0.2.x"));
    }

    [Fact]
    public void OneArgumentChangesNothing()
    {
        string adapters = "IPEnabled=True IPAddress=192.0.2.10 IPSubnet=255.255.255.0\n";
        Assert.Equal("No arguments 1\n", Run(adapters, "192.0.2.10"));
        Assert.Equal(adapters, File.ReadAllText(Adapters));
    }

    [Fact]
    public void LeavesDisabledEmptyZeroAndSecondAddressAdapters()
    {
        string adapters = "IPEnabled=False IPAddress=192.0.2.10\nIPEnabled=True\n"
            + "IPEnabled=True IPAddress=0.0.0.0\nIPEnabled=True IPAddress=192.0.2.1,192.0.2.10,0.0.0.0\n";
        foreach (string old_ip in new[] { "192.0.2.10", "0.0.0.0" })
        {
            Assert.DoesNotContain("Found", Run(adapters, old_ip, "192.0.2.20"));
            Assert.Equal(adapters, File.ReadAllText(Adapters));
        }
    }
}
