/*
 * Describes one yoga class as the server sends it: catalog details, links for streaming, preview
 * and download, the user's favorite flag and notes, and nested related classes and reviews.
 */
using System.Collections.Generic;

namespace CyleRia.Core.Models.Api
{
    public class ClassApiModel
    {
        public int ID { get; set; }
        public int ParentID { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Nullable, so a missing length stays null instead of reading as zero minutes; Length
        /// holds a separate text form.
        /// </summary>
        public int? LengthInMins { get; set; }
        public string Teacher { get; set; }
        public double Rating { get; set; }
        public string Intensity { get; set; }
        public string Level { get; set; }
        public string Length { get; set; }
        public string PrimaryCategory { get; set; }
        public List<string> AdditionalCategories { get; set; }
        public string ThumbnailUrl { get; set; }
        public string ImageUrl { get; set; }
        public string MediaType { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsFavorite { get; set; }
        public string StreamURL { get; set; }
        public string PreviewURL { get; set; }
        public string DownloadURL { get; set; }
        public string Description { get; set; }
        public string ProductName { get; set; }
        public string Props { get; set; }
        public string ShareURL { get; set; }
        public string SupportingMediaURL { get; set; }
        public string MyNotes { get; set; }
        /// <summary>
        /// Same type as the owner, so each related class can carry its own related items and
        /// reviews in turn.
        /// </summary>
        public List<ClassApiModel> RelatedItems { get; set; }
        public List<ReviewApiModel> Reviews { get; set; }

        /// <summary>
        /// Builds a one-line debug summary in which lists show only their count; a null list prints
        /// nothing after its label, e.g. "Reviews: " rather than "Reviews: 0", and Description is
        /// left out.
        /// </summary>
        public override string ToString()
        {
            return $"ID: {ID}, ParentID: {ParentID}, Title: {Title}, " +
                $"LengthInMins: {LengthInMins}, Teacher: {Teacher}, " +
                $"Rating: {Rating}, Intensity: {Intensity}, Level: {Level}, " +
                $"Length: {Length}, PrimaryCategory: {PrimaryCategory}, " +
                $"AdditionalCategories: {AdditionalCategories?.Count}, " +
                $"ThumbnailUrl: {ThumbnailUrl}, ImageUrl: {ImageUrl}, " +
                $"MediaType: {MediaType}, IsEnabled: {IsEnabled}, " +
                $"IsFavorite: {IsFavorite}, StreamURL: {StreamURL}, " +
                $"PreviewURL: {PreviewURL}, DownloadURL: {DownloadURL}, ProductName: {ProductName}, Props: {Props}, ShareURL: {ShareURL}, SupportingMediaURL: {SupportingMediaURL}, MyNotes: {MyNotes}, " +
                $"RelatedItems: {RelatedItems?.Count}, Reviews: {Reviews?.Count}";
        }
    }
}
