/*
 * Models one node in a tree of areas: a name and label, an alarm, a widget size, read and write
 * access levels, and collections of screens, process values, index entries and child nodes, all
 * serializable through DataContract. Each collection and the alarm is created lazily on first
 * read, and event handlers are attached both there and in each setter. Changes inside subscribed
 * items end in SetChanged, which raises PropertyChanged with the name of the owning member.
 * Because each child node is subscribed to, a change deep in the tree raises "Children" on every
 * ancestor in turn, up to the root.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace MobileAccessConfiguration
{
	[DataContract]
    public class AreaNode : INotifyPropertyChanged
    {
        string _name;
        string _label;
		Alarm _alarm;
        /// <summary>
        /// These stay null until first read through their property, which creates the collection
        /// and subscribes to it.
        /// </summary>
        ObservableCollection<ProcessValue> _processValues;
        ObservableCollection<Screen> _screens;
        ObservableCollection<IndexEntry> _indexEntries;
        ObservableCollection<AreaNode> _children;
        int _accessLevel;
        int _writeAccessLevel;



		[DataMember]
		Test A { get; set; }




		[DataMember]
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				SetChanged("Name"); 
			}
		}

        [DataMember]
        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                SetChanged("Label");
            }
        }
        
		/// <summary>
		/// Falls back to the name when the label is null or empty, e.g. Label "" and Name "Pumps"
		/// gives "Pumps".
		/// </summary>
		public string RuntimeLabel
		{
			get
			{
                if( _label == null || _label.Length == 0 )
				    return _name;
				return _label;
			}
			// Assignments are discarded; the value is always derived from the label and the name.
			set
			{
			}
		}

        [DataMember]
        public ObservableCollection<Screen> Screens
        {
            get 
            {
                if (_screens == null)
                {
                    _screens = new ObservableCollection<Screen>();
                    _screens.CollectionChanged += _screens_CollectionChanged;
                }
                return _screens; 
            }
            // Subscribes to the assigned collection and to each screen already in it, so items
            // present before assignment also raise "Screens"; assigning null throws
            // NullReferenceException on the subscription.
            set 
            { 
                _screens = value;
                _screens.CollectionChanged += _screens_CollectionChanged;
                foreach (var s in _screens)
                {
                    s.PropertyChanged += _screens_PropertyChanged;
                }
                SetChanged("Screens");
            }
        }

        void _screens_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("Screens");
        }

        /// <summary>
        /// NewItems is set for Add and Replace, so each added item that implements
        /// INotifyPropertyChanged gets subscribed; "Screens" is raised for every action, including
        /// Remove and Reset.
        /// </summary>
        void _screens_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    INotifyPropertyChanged npc = item as INotifyPropertyChanged;
                    if (npc != null)
						npc.PropertyChanged += _screens_PropertyChanged;
                }
            }
            SetChanged("Screens");
        }

        /// <summary>
        /// The initializer only applies to objects built with new; 130 is the pixel fallback either
        /// way.
        /// </summary>
        string _widgetSize = "Medium";

        [DataMember]
        public string WidgetSize
        {
            get { return _widgetSize; }
            set
            {
                _widgetSize = value;
                SetChanged("WidgetSize");
            }
        }
		
		/// <summary>
		/// Compared case-insensitively: "small" gives 90, "LARGE" gives 180, and "Medium", any
		/// other text or null gives 130.
		/// </summary>
		public Int32 WidgetPixelSize
        {
            get
            {
                if( string.Compare(WidgetSize, "Small", true) == 0 )
                    return 90;
                if( string.Compare(WidgetSize, "Large", true) == 0 )
				    return 180;
				return 130;
			}
			set
			{
			}
		}

        [DataMember]
        public ObservableCollection<ProcessValue> ProcessValues
        {
            get 
            {
                if (_processValues == null)
                {
                    _processValues = new ObservableCollection<ProcessValue>();
                    _processValues.CollectionChanged += _processValues_CollectionChanged;
                }
                return _processValues; 
            }
            // Same wiring as Screens, reported as "ProcessValues".
            set 
            { 
                _processValues = value;
                _processValues.CollectionChanged += _processValues_CollectionChanged;
                foreach (var s in _processValues)
                    s.PropertyChanged += _processValues_PropertyChanged;
                SetChanged("ProcessValues");
            }
        }

        void _processValues_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("ProcessValues");
        }

        void _processValues_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    INotifyPropertyChanged npc = item as INotifyPropertyChanged;
                    if (npc != null)
						npc.PropertyChanged += _processValues_PropertyChanged;
                }
            }
            SetChanged("ProcessValues");
        }
        
		[DataMember]
		public Alarm Alarm
		{
			get 
			{
				// A default Alarm is created on first read, so the getter never returns null
				// unless null was assigned.
				if( _alarm == null )
				{
					_alarm = new Alarm();
					_alarm.PropertyChanged += _alarm_PropertyChanged;
				}
				return _alarm; 
			}
			set 
			{ 
				 _alarm = value;
				 _alarm.PropertyChanged += _alarm_PropertyChanged;
				 SetChanged("Alarm");
			}
		}

		void _alarm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("Alarm");
        }

        [DataMember]
        public ObservableCollection<AreaNode> Children
        {
            get 
            {
                if (_children == null)
                {
                    _children = new ObservableCollection<AreaNode>();
                    _children.CollectionChanged += _children_CollectionChanged;
                }
                return _children; 
            }
            // Each child already in the new collection is subscribed, so a loaded subtree bubbles
            // changes from the start.
            set 
            { 
                _children = value;
                _children.CollectionChanged += _children_CollectionChanged;
                foreach (AreaNode c in Children)
                    c.PropertyChanged +=_children_PropertyChanged;
			}
        }
        
		void _children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    INotifyPropertyChanged npc = item as INotifyPropertyChanged;
                    if (npc != null)
					    npc.PropertyChanged += _children_PropertyChanged;
                }
            }
            // A removed or moved child no longer reports through this node.
            if (e.OldItems != null)
            {
                foreach (AreaNode c in e.OldItems)
                    c.PropertyChanged -= _children_PropertyChanged;
            }
            SetChanged("Children");
        }
        /// <summary>
        /// For example, renaming a grandchild raises "Name" on it, "Children" on its parent, then
        /// "Children" on the root.
        /// </summary>
        void _children_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SetChanged("Children");
        }

        [DataMember]
        public ObservableCollection<IndexEntry> IndexEntries
        {
            get 
            {
                if (_indexEntries == null)
                {
                    _indexEntries = new ObservableCollection<IndexEntry>();
                    _indexEntries.CollectionChanged += _indexEntries_CollectionChanged;
                }
                return _indexEntries; 
            }
            set
            {
                _indexEntries = value;
                _indexEntries.CollectionChanged += _indexEntries_CollectionChanged;
                SetChanged("IndexEntries");
            }
        }

        /// <summary>
        /// Only adding, removing or replacing entries is reported; property changes inside an entry
        /// are not subscribed to.
        /// </summary>
        void _indexEntries_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SetChanged("IndexEntries");
        }
        
		[DataMember]
       public int AccessLevel
        {
            get { return _accessLevel; }
            set
            {
                _accessLevel = value;
                SetChanged("AccessLevel");
            }
        }

        [DataMember]
        public int WriteAccessLevel
        {
            get { return _writeAccessLevel; }
            set
            {
                _writeAccessLevel = value;
                SetChanged("WriteAccessLevel");
            }
        }
        
        public AreaNode()
        {
        }

        /// <summary>
        /// A null or empty name is ignored. Otherwise the new child goes through the Children
        /// getter, whose handler subscribes to it and raises "Children".
        /// </summary>
        public void InsertGroup(string name)
        {
            if (name != null && name.Length > 0)
            {
                AreaNode child = new AreaNode();
                child.Name = name;
                Children.Add( child );
            }
        }

        /// <summary>
        /// Not data members, so they are not serialized and read false after deserialization.
        /// </summary>
        public bool IsExpanded { get; set; }
        public bool IsSelected { get; set; }

        public enum Test { A, B, C }

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Nothing is raised when no handler is attached; names passed in match the property names
        /// so bindings refresh.
        /// </summary>
        void SetChanged(String prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
        }
        #endregion
    }
}
