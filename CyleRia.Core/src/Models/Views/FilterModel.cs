/*
 * Observable state of the content filter screen: option groups, focus groups, media-type toggles,
 * a length range in minutes and a keyword. Media setters also refresh MediaString, and length
 * setters refresh LengthString, so bound summary labels stay current. MinLength and MaxLength
 * repair each other so the range never ends up inverted: a conflicting edit clears the opposite
 * bound. ClearAllOptions resets selections and every value to its defaults, reassigning lists so
 * bindings see new instances.
 */
using System.Linq;
using System.Collections.Generic;
using MvvmHelpers;

namespace CyleRia.Core.Models.Views
{
    public class FilterModel : ObservableObject
    {
        #region Members

        private ObservableRangeCollection<FilterItemModel> _filterCategories;

        private List<FilterCategoryModel> _filterFocuseGroups;

        private bool _includeAudio = true;

        private bool _includeAudioWithSlides = true;

        private bool _includeVideo = true;

        /// <summary>
        /// -1 means no lower bound; MaxLength uses -1 the same way for no upper bound.
        /// </summary>
        private int _minLength = -1;

        private int _maxLength = -1;

        private string _keywordSearch;

        /// <summary>
        /// Set only while one length setter resets the other, so the nested setter skips its own
        /// range check and cannot cascade back.
        /// </summary>
        private bool _ignoreLengthValidation;

        #endregion

        #region Properties

        public ObservableRangeCollection<FilterItemModel> FilterCategories {
            get {
                return _filterCategories;
            }
            set {
                SetProperty(ref _filterCategories, value);
            }
        }

        public List<FilterCategoryModel> FilterFocuseGroups {
            get {
                return _filterFocuseGroups;
            }
            set {
                SetProperty(ref _filterFocuseGroups, value);
            }
        }

        public bool IncludeAudio {
            get {
                return _includeAudio;
            }
            set {
                SetProperty(ref _includeAudio, value);
                OnPropertyChanged(nameof(MediaString));
            }
        }

        public string KeywordSearch {
            get {
                return _keywordSearch;
            }
            set {
                SetProperty(ref _keywordSearch, value);
            }
        }

        public bool IncludeAudioWithSlides {
            get {
                return _includeAudioWithSlides;
            }
            set {
                SetProperty(ref _includeAudioWithSlides, value);
                OnPropertyChanged(nameof(MediaString));
            }
        }

        public bool IncludeVideo {
            get {
                return _includeVideo;
            }
            set {
                SetProperty(ref _includeVideo, value);
                OnPropertyChanged(nameof(MediaString));
            }
        }

        public int MinLength {
            get {
                return _minLength;
            }
            set {
                SetProperty(ref _minLength, value);
                // Because the check is max-based, an open upper bound of -1 is always below any
                // real minimum, and the reset leaves it at -1. Example: 10–20, then MinLength = 30
                // clears MaxLength to -1, giving "At least 30 min".
                if (!_ignoreLengthValidation && _minLength > _maxLength)
                {
                    _ignoreLengthValidation = true;
                    MaxLength = -1;
					_ignoreLengthValidation = false;
                }
                OnPropertyChanged(nameof(LengthString));
            }
        }

        public int MaxLength {
            get {
                return _maxLength;
            }
            set {
                SetProperty(ref _maxLength, value);
                // -1 is excluded so clearing the upper bound never wipes the minimum. Example: min
                // 30, then MaxLength = 15 clears MinLength to -1, giving "Up to 15 min".
                if (!_ignoreLengthValidation && _maxLength != -1 && _maxLength < _minLength)
                {
                    _ignoreLengthValidation = true;
                    MinLength = -1;
                    _ignoreLengthValidation = false;
                }
                OnPropertyChanged(nameof(LengthString));
            }
        }

        public string LengthString {
            get {
                // Example outputs: -1/-1 gives " —", -1/45 gives "Up to 45 min", 20/-1 gives "At
                // least 20 min", 20/45 gives "from 20 min — till 45 min".
                if (MinLength == -1 && MaxLength == -1)
                {
                    return " —"; 
                }
                if (MinLength == -1 && MaxLength > 0)
                {
                    return $"Up to {MaxLength} min";
                }
                if (MinLength > 0 && MaxLength == -1)
                {
                    return $"At least {MinLength} min";
                }
                return $"from {MinLength} min — till {MaxLength} min";
            }
        }

        public string MediaString {
            get {
                // Joins the enabled media labels with ", ", adding the separator only once
                // something precedes. Example: audio off, slides and video on gives "Audio w/
                // Slides, Video"; all off gives an empty string.
                var result = string.Empty;
                if (IncludeAudio)
                {
                    result += "Audio";
                }
                if (IncludeAudioWithSlides)
                {
                    if (!string.IsNullOrEmpty(result)) result += ", Audio w/ Slides"; else result += "Audio w/ Slides";
                }
                if (IncludeVideo)
                {
                    if (!string.IsNullOrEmpty(result)) result += ", Video"; else result += "Video";
                }
                return result;
            }
        }

        #endregion

        #region Public Methods

        public void ClearAllOptions()
		{
			if (FilterCategories != null)
			{
				foreach (var category in FilterCategories)
				{
					if (category.FilterOptions != null)
					{
						// Only the Level, Intensity, Style and Teacher groups are cleared; options
						// of any other filter type keep their selection.
						if (category.Type == Enums.FilterType.Level ||
					    	category.Type == Enums.FilterType.Intensity ||
					    	category.Type == Enums.FilterType.Style ||
					        category.Type == Enums.FilterType.Teacher)
						{
							// Selection is cleared on the existing items, then wrapped in a new
							// list so the FilterOptions setter sees a different reference and
							// notifies the view.
							category.FilterOptions = category.FilterOptions.Select(i => { 
                                                      	i.IsSelected = false;
				                                        return i; 
				                                  }).ToList();
						}
					}
				}
			}

			if (FilterFocuseGroups != null)
			{
				foreach (var filterGroup in FilterFocuseGroups)
				{
					filterGroup.FilterOptions = filterGroup.FilterOptions.Select(i => { 
                                              	i.IsSelected = false;
				                                return i; 
				                             }).ToList();
				}
                // Copying the outer list gives SetProperty a new reference, so FilterFocuseGroups
                // raises a change even though only nested items were modified.
                FilterFocuseGroups = new List<FilterCategoryModel>(FilterFocuseGroups);
			}

			// MinLength is reset first, so its check compares -1 against the old maximum and never
			// triggers; setting MaxLength to -1 then skips its check entirely.
			MinLength = -1;
			MaxLength = -1;
            IncludeAudio = true;
            IncludeVideo = true;
            IncludeAudioWithSlides = true;
            KeywordSearch = string.Empty;
        }

        public void TriggerPropertyChanged(string name)
        {
            OnPropertyChanged(name);
        }

        #endregion
    }
}
