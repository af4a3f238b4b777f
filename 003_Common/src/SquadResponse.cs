/*
 * Wraps a list of Squad objects, and Squads has no JsonProperty, so it binds by property name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common
{
    public class SquadResponse
    {
        public List<Squad> Squads { get; set; }
    }
}
