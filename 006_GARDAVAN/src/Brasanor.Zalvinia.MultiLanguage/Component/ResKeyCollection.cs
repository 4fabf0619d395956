/*
 * Holds list items that pair a resource key with a value, where the shown text is looked up from
 * ResManager each time DisplayWord is read, so it follows whatever language is current at that
 * moment.
 */
using System.Xml.Serialization;
using Brasanor.Zalvinia.MultiLanguage.Component;

namespace Brasanor.Zalvinia.MultiLanguage.Component
{
    public class ResKeyCollection : ListControlItemCollection
    {
        public ResKeyCollection() : base()
        {
        }

        public void Add(string sResKey, object oValue)
        {
            base.Add(new ResKeyListItem(sResKey, oValue));

        }
    }

    public class ResKeyListItem : IListControlItem
    {
        object moValue;
        string msReskey;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create items when reading them
        /// back.
        /// </summary>
        public ResKeyListItem() : base()
        {
        }

        public ResKeyListItem(string sResKey, object oValue)
            : base()
        {
            moValue = oValue;
            msReskey = sResKey;
        }

        public string ResKey
        {
            get
            {
                return msReskey;
            }
            set
            {
                msReskey = value;
            }
        }

        /// <summary>
        /// Not serialized, so stored items keep only ResKey and Value and the text is looked up
        /// again after loading.
        /// </summary>
        [XmlIgnore]
        public string DisplayWord
        {
            get
            {
                return ResManager.GetString(msReskey);
            }
        }

        public object Value
        {
            get
            {
                return moValue;
            }
            set
            {
                moValue = value;
            }
        }
    }
}
