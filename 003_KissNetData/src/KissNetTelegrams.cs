using KissNetData.RawData;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace KissNetData
{
    /// <summary>
    /// KissNetTelegrams is used to split telegrams from the byte stream.
    /// Either a telegram could be written to the KissNetTelegrams object to generate the content or the good way is to set
    /// the content and the KissNetTelegrams splits into list of telegrams.
    /// </summary>
    [DataContract]
    public class KissNetTelegrams
    {
        /// <summary>
        /// _content and _list are kept in step: setting Content rebuilds the list, and changing the
        /// list rebuilds the content.
        /// </summary>
        private string _content;
        private List<KissNetTelegram> _list = new List<KissNetTelegram>();
        private List<KissNetException> _exceptions = new List<KissNetException>();

        /// <summary>
        /// Default ctor for KissNetTelegrams
        /// </summary>
        public KissNetTelegrams()
        {
        }

        /// <summary>
        /// Create a KissNetTelegrams based on the content
        /// </summary>
        /// <param name="content"></param>
        public KissNetTelegrams(string content)
        {
            Content = content;
        }

        /// <summary>
        /// The content will be stored as string which is the same as KissNetTelegram Data.
        /// If a new content is assigned then the list of telegrams will be Prepared based on the new content.
        /// NOTE: Be carefull, if you are using an endless loop to get the byte stream - be sure that the content will be reset.
        /// Otherwise you will get an OutOfMemory exception!
        /// </summary>
        [DataMember]
        public string Content
        {
            get
            {
                return _content;
            }
            set
            {
                // Null is normalised to empty so that UpdateList can always call Split.
                if (value == null)
                    value = string.Empty;

                _content = value;
                UpdateList();
            }
        }

        /// <summary>
        /// This property is allowed to set the KissNetTelegram List manual.
        /// If it is set telegrams will be added sequentially as a string to the content property
        /// </summary>
        public List<KissNetTelegram> List
        {
            get
            {
                return _list;
            }
            set
            {
                // The list is taken by reference, so later outside changes to it do not update
                // Content until UpdateContent runs again.
                _list = value;
                UpdateContent();
            }
        }

        /// <summary>
        /// Returns a list of exceptions if something during parsing telegrams did went wrong
        /// </summary>
        public List<KissNetException> Exceptions
        {
            get
            {
                return _exceptions;
            }
        }

        /// <summary>
        /// Add a telegram to the current list of KissNetTelegrams
        /// </summary>
        /// <param name="telegram">The telegram to add</param>
        public void Add(KissNetTelegram telegram)
        {
            _list.Add(telegram);
            // The whole content string is rebuilt on every add, so adding n telegrams costs O(n²)
            // string work.
            UpdateContent();
        }

        /// <summary>
        /// Add a number of KissNetTelegrams to the current list of KissNetTelegrams
        /// </summary>
        /// <param name="telegrams">The list of telegrams to add</param>
        public void Add(KissNetTelegrams telegrams)
        {
            foreach (KissNetTelegram telegram in telegrams.List)
            {
                Add(telegram);
            }
        }

        /// <summary>
        /// Update the content with the current telegrams within List
        /// </summary>
        private void UpdateContent()
        {
            _content = string.Empty;

            foreach (KissNetTelegram telegram in _list)
            {
                _content += telegram.Data;
            }
        }

        /// <summary>
        /// Split telegrams by \r and create for each valid line a KissNetTelegram
        /// </summary>
        private void UpdateList()
        {
            // The lists are replaced, not cleared, so lists handed out earlier keep their old
            // entries.
            _list = new List<KissNetTelegram>();
            _exceptions = new List<KissNetException>();
            // Telegrams are separated by '\r'; a trailing or blank segment is skipped. For
            // "A\rB\r" the split gives "A", "B" and "".
            string[] telegrams = _content.Split('\r');

            foreach (string telegram in telegrams)
            {
                if (!string.IsNullOrWhiteSpace(telegram))
                {
                    try
                    {
                        _list.Add(KissNetFactory.CreateTelegram(telegram));
                    }
                    catch (KissNetException knex)
                    {
                        // One bad telegram does not stop parsing; its error is collected and the
                        // remaining lines are still processed.
                        _exceptions.Add(knex);
                    }
                    catch (Exception ex)
                    {
                        _exceptions.Add(new KissNetException("Unknown error occured", ex));
                    }
                }
            }
        }
    }
}
