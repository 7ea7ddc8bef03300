using System;
using System.Collections;

namespace IMCL
{
    public partial class IMCL
    {
        public void localize(ArrayList asensor, ArrayList alocator, float locatorRadius, string path, string path1, int delimiter, int SensorModel, double initialenergy)
        {
            throw new NotImplementedException();
        }
    }
}
