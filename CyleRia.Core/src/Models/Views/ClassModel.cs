/*
 * Extends the shared content fields with class-specific data. Notes, favorite, selection and media
 * type raise change notifications, while the other properties are plain values.
 */
using System;
using System.Collections.Generic;
using MvvmHelpers;
using CyleRia.Core.Models.Enums;

namespace CyleRia.Core.Models.Views
{
    public class ClassModel : BaseContentModel
    {
        private bool _isFavorite;
        private string _notes;
        private bool _isSelected;
        private MediaTypeEnum _mediaType;

        public string Notes
        {
            get => _notes;
            set => SetProperty(ref _notes, value);
        }

        public bool IsFavorite
        {
            get => _isFavorite;
            set => SetProperty(ref _isFavorite, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        /// <summary>
        /// Derived from MediaType, so it has no backing field; the MediaType setter announces its
        /// change.
        /// </summary>
        public bool IsAudio => MediaType == MediaTypeEnum.Audio;

        /// <summary>
        /// Audio items draw at half opacity: Audio gives 0.5, and every other media type gives 1.
        /// </summary>
        public double Opacity => IsAudio ? 0.5 : 1;

        public string Level { get; set; }

        public string Intensity { get; set; }

        public string MainCategory { get; set; }

        public MediaTypeEnum MediaType
        {
            get => _mediaType;
            set
            {
                // SetProperty notifies only when the value differs. The two dependent
                // notifications below fire on every set, so bindings to IsAudio and Opacity
                // refresh even when the same value is assigned again.
                SetProperty(ref _mediaType, value);
                OnPropertyChanged(nameof(IsAudio));
                OnPropertyChanged(nameof(Opacity));
            }
        }

        public bool IsEnabled { get; set; }

        public string DownloadUrl { get; set; }

        public string PreviewStreamURL { get; set; }

        public string Props { get; set; }

        public string StreamUrl { get; set; }

        public string SupportingMediaUrl { get; set; }

        public string Size { get; set; }

        public TimeSpan Duration { get; set; }

        public List<ClassCategory> ClassCatetories { get; set; }

        public ObservableRangeCollection<BaseContentModel> RelatedItems { get; set; }

        public DownloadStateEnum DownloadState { get; set; }
    }
}
