/*
 * One page of classes with optional paging counters; each counter is nullable, so a reply without
 * paging leaves them null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace CyleRia.Core.Models.Api
{
    public class ClassesCollectionApiModel
    {
        /// <summary>
        /// Maps the JSON key ClassListItems onto Classes.
        /// </summary>
        [JsonProperty("ClassListItems")]
        public List<ClassApiModel> Classes;
        public int? PageNum;
        public int? NumPerPage;
        public int? TotalPages;
        public int? TotalClasses;

        public override string ToString()
        {
            return $"Classes: {Classes?.Count}, " +
                $"PageNum: {PageNum}, " +
                $"NumPerPage: {NumPerPage}, " +
                $"TotalPages: {TotalPages}";
        }
    }
}
