/*
 * Decides whether a simulated transmission is corrupted, at packet, byte or bit granularity.
 * corrupt picks the check from Unit and turns it into 1 for corrupted or 0 for intact. Each check
 * seeds System.Random with the given id and hands its first value to Rand as a seed, then compares
 * one Rand draw with an error probability. The bit check samples an error count from cumulative
 * binomial probabilities built by ComputeBitErrProb and comb.
 */
using System;
using System.Windows.Forms;

namespace networkdll
{
    public partial class AnchorMobility
    {
        #region Error_Model
        //error model class

        public class Error_Model
        {
            public bool drop;
            public double errLength;
            public int id;
            //check which bit or byte is corrupted
            public int corrupt(double Pkt_size, int Unit, double corruption_rate, int id)
            {
                // Unit 0 checks the whole packet, 1 checks bytes and 2 checks bits; any other
                // value goes to default and counts as intact.
                switch (Unit)
                {
                    case 0:
                        if (CorruptPkt(Pkt_size, corruption_rate, id) == 1)
                            return 1;
                            break;
                        
                    case 1:
                        //check is there is any byte is currupted
                        if (CorruptByte(Pkt_size, corruption_rate, id) == 1)
                            return 1;
                            break;

                    case 2:
                        //check is there is any bit is corrupted
                        if (CorruptBit(Pkt_size, corruption_rate, id) != 0)
                            return 1;
                            break;

                    default:
                        return 0;
                }
                
                // Reached when the chosen check finds no corruption, because each case breaks only
                // after a failed test.
                return 0;
            }

            public int CorruptPkt(double Pkt_size, double corruption_rate, int id)
            {
                // The seed given to Rand depends only on id, because System.Random built with the
                // same seed returns the same first value.
                Random gent = new Random(id);
                long rndint = gent.Next();
                Rand r = new Rand(rndint, true);

                double x = r.NextFlat_Double(0, 0.1);

                // The packet is corrupted when a draw between 0 and 0.1 is no greater than
                // corruption_rate.
                if (x <= corruption_rate)
                    return 1;
                else
                    return 0;


            }
            //check whether the packet is corrupted or not
            public int CorruptByte(double Pkt_size, double corruption_rate, int id)
            {
                // p is the chance that at least one of Pkt_size units is hit when each unit fails
                // with rate corruption_rate/10; for example, rate 0.1 and size 2 give 1 - 0.99^2 =
                // 0.0199.
                double p = 1 - Math.Pow((1 - (corruption_rate / 10)), Pkt_size);
                Random gent = new Random(id);
                long rndint = gent.Next();
                Rand r = new Rand(rndint, true);

                double x = r.NextFlat_Double(0, 1);

                if (x <= p)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }


            //check whether bit is corrupted or not
            public int CorruptBit(double Pkt_size, double corruption_rate, int id)
            {
                double[] p;
                int e;
                int i;
                p = ComputeBitErrProb(Pkt_size, corruption_rate / 10);
                e = 10;
                Random gent = new Random(id);
                long rndint = gent.Next();
                Rand r = new Rand(rndint, true);

                double x = r.NextFlat_Double(0, 1);

                // This is inverse-CDF sampling: the first i whose cumulative probability exceeds x
                // is the sampled error count, and 0 means no errors, which corrupt treats as
                // intact; if no entry exceeds x, i ends at 12.
                for (i = 0; i < e + 2; i++)
                {
                    if (p[i] > x)
                    {
                        break;
                    }
                }
                return i;

            }

            public double[] ComputeBitErrProb(double Pkt_size, double corruption_rate)
            {
                int e;
                int i;
                // Slots 0 to 10 hold the terms for 0 to 10 errors, slot 11 is forced to 1, and
                // slot 12 stays 0.
                double[] prob = new double[10 + 3];

                e = 10;

                // Each term is the binomial probability of exactly i errors among (int)Pkt_size
                // units.
                for (i = 0; i < e + 1; i++)
                    prob[i] = comb((int)Pkt_size, i) * Math.Pow(corruption_rate, i) * Math.Pow(1 - corruption_rate, Pkt_size - i);


                // This running sum turns prob[i] into the probability of at most i errors.
                for (i = 0; i < e; i++)
                    prob[i + 1] += prob[i];

                prob[e + 1] = 1;


                return prob;

            }
            //calculate the number of combinations
            public double comb(int n, int k)
            {
                int j;
                double rtn = 1;

                // Builds C(n,k) as a product of (n-j)/(j+1) in double; for example comb(5,2) = 5/1
                // * 4/2 = 10, and k = 0 returns 1.
                for (j = 0; j < k; j++)
                    rtn *= ((double)(n - j) / (j + 1));
                return rtn;
            }

        }

        #endregion
    }
}
