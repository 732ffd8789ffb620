/*
 * Describes one process value entry keyed by a tag name: its label, color, value range, whether
 * writing and trending are enabled, and which widget displays it. Most setters keep the old value
 * and call SetChanged, which raises PropertyChanged only on a real change, while TagName raises on
 * every set. Widget holds the serialized widget key, and WidgetDefinition maps that key to an
 * entry of GlobalSettings.StandardWidgets. Each of these two setters announces both property
 * names.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Windows.Media;

namespace MobileAccessConfiguration
{
    [DataContract]
    public class ProcessValue : INotifyPropertyChanged
    {
        private string _tagName = "";
        private string _label = "";
        private Color _color = Color.FromRgb(0, 0, 0);
        private bool _write = false;
        private float _min = 0;
        private float _max = 100;
        /// <summary>
        /// The widget key starts at "none", which matches the first standard widget.
        /// </summary>
        private string _contentType = "none";
        private bool _trending = true;

        [DataMember]
        public string TagName
        {
            get { return _tagName; }
            set
            {
                _tagName = value;
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs("TagName"));
            }
        }

        [DataMember]
        public Color Color
        {
            get { return _color; }
            set
            {
                Color oldValue = _color;
                _color = value;
                // Color and ColorHexCode both come from the same field, so both names are raised
                // together when the color actually changes.
                SetChanged(_color, oldValue, "Color");
                SetChanged(_color, oldValue, "ColorHexCode");
            }
        }

        public string ColorHexCode
        {
            // Color.ToString gives #AARRGGBB with the alpha pair, such as "#FF000000" for the
            // default black, unlike the #RRGGBB form that GlobalSettings builds with ToHTMLHex.
            get { return _color.ToString(); }
            set
            {
                Color oldValue = _color;
                // ColorConverter accepts hex forms and known color names. Text it can't parse
                // throws before anything is assigned, so the old color stays.
                Color = (Color)ColorConverter.ConvertFromString(value);
                SetChanged(_color, oldValue, "ColorHexCode");
                SetChanged(_color, oldValue, "Color");
            }
        }

        [DataMember]
        public bool EnableWrite
        {
            get { return _write; }
            set
            {
                // Values are boxed and compared with Equals in SetChanged, so setting the same
                // value again raises nothing.
                bool oldValue = _write;
                _write = value;
                SetChanged(_write, oldValue, "EnableWrite");
            }
        }

        [DataMember]
        public float Min
        {
            get { return _min; }
            set
            {
                float oldValue = _min;
                _min = value;
                SetChanged(_min, oldValue, "Min");
            }
        }

        [DataMember]
        public float Max
        {
            get { return _max; }
            set
            {
                float oldValue = _max;
                _max = value;
                SetChanged(_max, oldValue, "Max");
            }
        }

        [DataMember]
        public string Label
        {
            get { return _label; }
            set
            {
                string oldValue = _label;
                _label = value;
                SetChanged(_label, oldValue, "Label");
            }
        }

        public WidgetDefinition WidgetDefinition
        {
            get
            {
                // A linear search by exact, case-sensitive key: "gauge_2" finds the Semi-Circular
                // Gauge entry, while a key not in the list falls through to entry 0, None.
                for (int row = 0; row < GlobalSettings.StandardWidgets.Count; row++)
                {
                    if (GlobalSettings.StandardWidgets[row].Key == _contentType)
                        return GlobalSettings.StandardWidgets[row];
                }
                return GlobalSettings.StandardWidgets[0];
            }
            set
            {
                // Only the key is stored, and a null value throws here. Widget's own setter
                // already raises both names when the key changes, and the two calls below raise
                // them again every time.
                Widget = value.Key;
                SetChanged(null, null, "WidgetDefinition");
                SetChanged(null, null, "Widget");
            }
        }

        [DataMember]
        public string Widget
        {
            // This key is what gets serialized, since WidgetDefinition has no DataMember.
            get { return _contentType; }
            set
            {
                string oldValue = _contentType;
                _contentType = value;
                SetChanged(_contentType, oldValue, "Widget");
                SetChanged(_contentType, oldValue, "WidgetDefinition");
            }
        }

        [DataMember]
        public bool EnableTrending
        {
            get
            {
                return _trending;
            }
            set
            {
                bool oldValue = _trending;
                _trending = value;
                SetChanged(_trending, oldValue, "EnableTrending");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Going from null to a value raises an event, and so does null to null, which the
        /// WidgetDefinition setter uses to raise every time.
        /// </summary>
        private void SetChanged(object newValue, object oldValue, string prop)
        {
            if (oldValue == null || !oldValue.Equals(newValue))
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }

    }
}
