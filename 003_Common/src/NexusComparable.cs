/*
 * Holds two deserialized player stat sets and turns them into a side-by-side comparison list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Common
{
    public class NexusComparable
    {
        [JsonProperty("p2")]
        private NexusUserComparable p2;

        [JsonProperty("p1")]
        private NexusUserComparable p1;

        public NexusComparable ()
        {
        }

        public List<NexusComparison> GetComparisons ()
        {
            // p1 is the receiver, so Player1Wins in each returned entry refers to p1.
            return this.p1.Compare (this.p2);
        }
    }
    
}
