// Stands in for Android.Text (spannable text, text-change event args) and Android.Text.Style (the spans the offer
// banner uses). Spans are kept with their ranges; the screen shows the plain text.
using System;
using System.Collections.Generic;
using System.Text;
using Android.Graphics;
using Java.Lang;

namespace Android.Text
{
    public enum SpanTypes { InclusiveExclusive = 17, InclusiveInclusive = 18, ExclusiveExclusive = 33, ExclusiveInclusive = 34 }

    public partial class SpannableString : Java.Lang.Object, ICharSequence
    {
        protected readonly List<(Java.Lang.Object what, int start, int end, SpanTypes flags)> spans = new List<(Java.Lang.Object, int, int, SpanTypes)>();
        protected string text;
        /// <summary>
        /// A null source gives empty text in this stub, while Android's constructor throws.
        /// </summary>
        public SpannableString(string source) { text = source ?? ""; }
        /// <summary>
        /// Spans of a spanned source are not copied here, while Android copies them into the new
        /// string.
        /// </summary>
        public SpannableString(ICharSequence source) : this(source?.ToString()) { }
        public int Length() => text.Length;
        public override string ToString() => text;
        public IReadOnlyList<(Java.Lang.Object what, int start, int end, SpanTypes flags)> Spans => spans;

        public void SetSpan(Java.Lang.Object what, int start, int end, SpanTypes flags)
        {
            if (start < 0 || end > text.Length || start > end) throw new IndexOutOfBoundsException($"setSpan ({start} ... {end}) ends beyond length {text.Length}");
            spans.Add((what, start, end, flags));
        }
    }

    public partial class SpannableStringBuilder : SpannableString
    {
        public SpannableStringBuilder() : base("") { }
        public SpannableStringBuilder Append(string value) { text += value; return this; }
        public SpannableStringBuilder Append(ICharSequence value)
        {
            var at = text.Length;
            if (value is SpannableString s) foreach (var sp in s.Spans) spans.Add((sp.what, sp.start + at, sp.end + at, sp.flags));
            text += value?.ToString();
            return this;
        }
    }

    public partial class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(IEnumerable<char> text, int start, int beforeCount, int afterCount)
        { Text = text; Start = start; BeforeCount = beforeCount; AfterCount = afterCount; }
        public IEnumerable<char> Text { get; }
        public int Start { get; }
        public int BeforeCount { get; }
        public int AfterCount { get; }
    }

    public partial class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(ICharSequence editable) { Editable = editable; }
        public ICharSequence Editable { get; }
    }
}

namespace Java.Lang
{
    public partial class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message) { }
    }
}

namespace Android.Text.Style
{
    public abstract partial class CharacterStyle : Java.Lang.Object { }

    public partial class ForegroundColorSpan : CharacterStyle
    {
        public ForegroundColorSpan(Color color) { ForegroundColor = color; }
        public Color ForegroundColor { get; }
    }

    public partial class AbsoluteSizeSpan : CharacterStyle
    {
        public AbsoluteSizeSpan(int size, bool dip) { Size = size; Dip = dip; }
        public int Size { get; }
        public bool Dip { get; }
    }

    public partial class SuperscriptSpan : CharacterStyle { }
    public partial class StrikethroughSpan : CharacterStyle { }
}
