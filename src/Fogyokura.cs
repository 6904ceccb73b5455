/*
 * Simulates a year of daily body weights as a bounded random walk. It then finds the average and
 * the longest stretch of days without a gain, and prints the series and the results. The public
 * methods share S and the result fields, so they must run in order: generalas, then feldolgoz,
 * then kimenet.
 */
using System;

namespace lannovio
{
    class Fogyokura
    {
        private const string hr = "------------------------------------------------------";

        Random randgen = new Random();
        /// <summary>
        /// Daily weights in kg, where index 0 is day 1; it stays null until generalas runs.
        /// </summary>
        private int[] S;
        private int fogy_m_kezd_i = 0;
        private int fogy_m_num = 0;
        private int hiz_num = 0;
        private double atlag;

        public void generalas()
        {
            S = new int[365];
            // The start weight is 100 to 130, because Next excludes its upper bound.
            S[0] = randgen.Next(100, 131);
            for(int i = 1; i < 365; i++)
            {
                // At 140 or above the step is 0 to 3 down, at 60 or below it is 0 to 3 up, and
                // otherwise it is -3 to 3, so the walk turns back at those limits.
                if (S[i - 1] >= 140)
                {
                    S[i] = S[i - 1] - randgen.Next(0, 4);
                }
                else if (S[i - 1] <= 60)
                {
                    S[i] = S[i - 1] + randgen.Next(0, 4);
                }
                else
                {                   
                    S[i] = S[i - 1] + randgen.Next(-3, 4);
                }
            }
        }

        public void feldolgoz()
        {
            int fogy_m_num_tmp = 0;
            int fogy_m_kezd_i_tmp = 0;
            int osszeg = S[0];
            for (int i = 1; i < 365; i++)
            {
                osszeg += S[i];

                // A rise ends the current run, and an unchanged day counts toward a losing run.
                // The run's start is kept as the index of the rising day, and adding 1 makes it
                // the first day of the drop.
                if (S[i] > S[i - 1])
                {
                    hiz_num++;
                    fogy_m_kezd_i_tmp = i;
                    fogy_m_num_tmp = 0;
                }
                else
                {
                    fogy_m_num_tmp++;
                    // Strict > keeps the earliest of equally long runs. For example, 100,101,99,98
                    // gives start index 2 and length 2.
                    if (fogy_m_num_tmp > fogy_m_num)
                    {
                        fogy_m_kezd_i = fogy_m_kezd_i_tmp + 1;
                        fogy_m_num = fogy_m_num_tmp;
                    }
                }
            }
            // The 365d literal makes this a floating-point division.
            atlag = osszeg / 365d;
        }

        public void kimenet()
        {
            Console.WriteLine("Feldolgozott adatok");
            Console.WriteLine(hr);
            for(int i = 0; i < 365; i++)
            {
                Console.WriteLine("{0,3}. nap: {1,5} kg", i + 1, S[i]);
                // Waits for a key after days 100, 200 and 300.
                if ((i + 1) % 100 == 0)
                {
                    Console.WriteLine("\n Következő 100 adat megjelenítéséhez nyomj le egy gombot!\n");
                    Console.ReadKey();
                }
            }
            Console.WriteLine(hr);
            Console.WriteLine("Átlag testsúly: {0}", atlag);
            Console.WriteLine("Leghosszabb fogyókúra kezdete: {0}. nap", fogy_m_kezd_i + 1);
            Console.WriteLine("Leghosszabb fogyókúra hossza: {0} nap", fogy_m_num);            
        }


    }
}
