/*
 * Greets the user, then has one Fogyokura generate, process and print the weights, pausing for a
 * key between the steps and before exit.
 */
using System;

namespace lannovio
{
    class Program
    {
        static void Main(string[] args)
        {          
            Console.WriteLine("A proram a generált súlyadatokat dolgozza fel. Nyomj le egy gombot!");
            Console.ReadKey();

            Fogyokura fogy = new Fogyokura();

            fogy.generalas();
            fogy.feldolgoz();

            Console.WriteLine("Az adatok(365) generálása és feldolgozása kész. Nyomj le egy gombot!");
            Console.ReadKey();

            fogy.kimenet();

            Console.ReadKey();
        }

       
    }
}
