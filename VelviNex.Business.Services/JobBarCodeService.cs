/*
 * Stands for the job bar code validate and import operations over a job id and integer bar codes;
 * both methods throw NotImplementedException when called.
 */
using System.Collections.Generic;
using VelviNex.Business.Contracts;

namespace VelviNex.Business.Services
{
    public class JobBarCodeService : IJobBarCodeService
    {
        public string Validate(int jobId, IEnumerable<int> barCodes)
        {
            throw new System.NotImplementedException();
        }

        public void Import(int jobId, IEnumerable<int> barCodes)
        {
            throw new System.NotImplementedException();
        }
    }
}
