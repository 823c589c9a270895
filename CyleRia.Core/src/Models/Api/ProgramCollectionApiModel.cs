/*
 * List of programs; ToString reports only the count, which is blank when the list is null.
 */
using System.Collections.Generic;

namespace CyleRia.Core.Models.Api
{
    public class ProgramCollectionApiModel
    {
        public List<ProgramApiModel> ProgramListItems { get; set; }

        public override string ToString()
        {
            return $"ProgramListItems: {ProgramListItems?.Count}";
        }
    }
}
