/*
 * Bundles a PreOrder with its job fields and the coach and team names as string sequences.
 */
using VelviNex.Entities;
using System.Collections.Generic;

namespace VelviNex.Entities.ReadOnly
{
    public class PreOrderSportsJobInfo
    {
        public PreOrder PreOrder { get; set; }
        public IEnumerable<PreOrderJobField> Fields { get; set; }
        public IEnumerable<string> Coaches { get; set; }
        public IEnumerable<string> Teams { get; set; }
    }
}
