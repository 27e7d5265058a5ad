// Runs Visual Basic scripts against a host object through the script engine (004).
using System;
using Microsoft.Vsa;
using Sage.Common.ScriptEngine;

namespace ScriptExample
{
    /// <summary>
    /// The host object the scripts call.
    /// </summary>
    public class Host
    {
        public void Say(string text)
        {
            Console.WriteLine("Host: " + text);
        }
    }

    static class Program
    {
        static void Main()
        {
            // The using block disposes the engine when Main leaves it, also when a run throws.
            using (Engine engine = new Engine())
            {
                // Scripts reach the host instance through the name given here, as Host.Say in both
                // modules below.
                engine.AddObject("Host", "ScriptExample.Host", new Host());
                // Total joins the sum to the text with Visual Basic's & operator, so Total(2, 3)
                // makes the host print "Host: Total is 5".
                engine.AddCode("Greeting",
                    "Module Greeting\n" +
                    "  Sub main()\n" +
                    "    Host.Say(\"Hello from the script\")\n" +
                    "  End Sub\n" +
                    "  Sub Total(a As Integer, b As Integer)\n" +
                    "    Host.Say(\"Total is \" & (a + b))\n" +
                    "  End Sub\n" +
                    "End Module\n");
                Console.WriteLine("Run main: " + engine.Run("Greeting"));
                // The array elements go to Total's parameters in order, so a = 2 and b = 3.
                Console.WriteLine("Run Total: " + engine.Run("Greeting", "Total", new object[] { 2, 3 }));

                engine.Reset();
                // The call Host.Missing( is never closed, so this module is not valid Visual
                // Basic.
                engine.AddCode("Broken", "Module Broken\n  Sub main()\n    Host.Missing(\n  End Sub\nEnd Module\n");
                Console.WriteLine("Run broken: " + engine.Run("Broken"));
                foreach (IVsaError error in engine.Errors)
                    Console.WriteLine("  line {0}: {1}", error.Line, error.Description);
            }
        }
    }
}
