// Stand-in for the display module (a device): starts DisplayModule from the command line.
using System;
using System.Threading;

namespace DisplayStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: DisplayStandIn.exe PORT LOGFILE MODEL FIRMWARE   e.g. 5170 /tmp/display.log GT800X480A-C903P 1.20");
                return 2;
            }
            DisplayModule display = DisplayModule.Start(int.Parse(args[0]), args[1], args[2], args[3]);
            Console.WriteLine("Display stand-in " + args[2] + " F" + args[3] + " listening on 127.0.0.1:" + display.Port + ", logging to " + args[1]);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
