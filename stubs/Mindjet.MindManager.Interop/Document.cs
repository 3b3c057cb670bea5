// Stand-in for the MindManager type library: MindManager is a host program that can't run here.
// A document is a tree of topics read from, and written back to, the plain map XML:
// ap:Map/ap:OneTopic/ap:Topic with ap:Text, ap:Task, ap:NotesGroup and ap:SubTopics.
namespace Mindjet.MindManager.Interop
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml.Linq;

    public enum MmRange
    {
        mmRangeAllTopics
    }

    public enum MmTaskPriority
    {
        mmTaskPriorityNone = 0,
        mmTaskPriority1 = 1,
        mmTaskPriority2 = 2,
        mmTaskPriority3 = 3,
        mmTaskPriority4 = 4,
        mmTaskPriority5 = 5,
        mmTaskPriority6 = 6,
        mmTaskPriority7 = 7,
        mmTaskPriority8 = 8,
        mmTaskPriority9 = 9
    }

    public class Document
    {
        private static readonly XNamespace ap = "http://schemas.mindjet.com/MindManager/Application/2003";
        private readonly Topic centralTopic;

        internal Document(XDocument xml)
        {
            centralTopic = ReadTopic(xml.Root.Element(ap + "OneTopic").Element(ap + "Topic"));
        }

        public Topic VisibleCentralTopic { get { return centralTopic; } }

        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The range argument is ignored in this stub: every call gives the whole topic tree under
        /// the central topic, while MindManager builds the range that the MmRange value names.
        /// </summary>
        public Range Range(MmRange range)
        {
            return new Range(centralTopic);
        }

        /// <summary>The map XML of this document as it is now.</summary>
        public string Xml
        {
            get { return new XElement(ap + "Map", new XAttribute(XNamespace.Xmlns + "ap", ap), new XElement(ap + "OneTopic", WriteTopic(centralTopic))).ToString(); }
        }

        private static Topic ReadTopic(XElement element)
        {
            Topic topic = new Topic();
            topic.Guid = (string)element.Attribute("OId") ?? System.Guid.NewGuid().ToString();
            topic.Text = (string)element.Element(ap + "Text").Attribute("PlainText") ?? "";
            XElement task = element.Element(ap + "Task");
            if (task != null)
            {
                topic.Task.StartDate = ReadDate(task, "StartDate");
                topic.Task.DueDate = ReadDate(task, "DueDate");
                topic.Task.Complete = (int?)task.Attribute("TaskPercentage") ?? -1;
                topic.Task.Priority = (MmTaskPriority)((int?)task.Attribute("TaskPriority") ?? 0);
                topic.Task.DurationInHours = (int?)task.Attribute("DurationHours") ?? 0;
                topic.Task.Resources = (string)task.Attribute("Resources") ?? "";
            }
            XElement notes = element.Element(ap + "NotesGroup");
            if (notes != null)
            {
                topic.Notes.Text = (string)notes.Element(ap + "NotesXhtmlData").Attribute("PreviewPlainText") ?? "";
            }
            XElement subTopics = element.Element(ap + "SubTopics");
            if (subTopics != null)
            {
                foreach (XElement subTopic in subTopics.Elements(ap + "Topic"))
                {
                    topic.AllSubTopics.Add(ReadTopic(subTopic));
                }
            }
            return topic;
        }

        private static DateTime ReadDate(XElement task, string name)
        {
            XAttribute date = task.Attribute(name);
            return date == null ? Task.Unset : DateTime.Parse(date.Value, CultureInfo.InvariantCulture);
        }

        private static XElement WriteTopic(Topic topic)
        {
            XElement element = new XElement(ap + "Topic", new XAttribute("OId", topic.Guid),
                new XElement(ap + "Text", new XAttribute("PlainText", topic.Text)));
            Task task = topic.Task;
            XElement taskElement = new XElement(ap + "Task");
            if (task.StartDate != Task.Unset) taskElement.SetAttributeValue("StartDate", WriteDate(task.StartDate));
            if (task.DueDate != Task.Unset) taskElement.SetAttributeValue("DueDate", WriteDate(task.DueDate));
            if (task.Complete != -1) taskElement.SetAttributeValue("TaskPercentage", task.Complete);
            if (task.Priority != MmTaskPriority.mmTaskPriorityNone) taskElement.SetAttributeValue("TaskPriority", (int)task.Priority);
            if (task.DurationInHours != 0) taskElement.SetAttributeValue("DurationHours", task.DurationInHours);
            if (task.Resources != "") taskElement.SetAttributeValue("Resources", task.Resources);
            if (taskElement.HasAttributes)
            {
                element.Add(taskElement);
            }
            if (topic.Notes.Text != "")
            {
                element.Add(new XElement(ap + "NotesGroup", new XElement(ap + "NotesXhtmlData", new XAttribute("PreviewPlainText", topic.Notes.Text))));
            }
            if (topic.AllSubTopics.Count > 0)
            {
                XElement subTopics = new XElement(ap + "SubTopics");
                foreach (Topic subTopic in topic.AllSubTopics)
                {
                    subTopics.Add(WriteTopic(subTopic));
                }
                element.Add(subTopics);
            }
            return element;
        }

        private static string WriteDate(DateTime date)
        {
            return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "s", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>A set of topics of a document.</summary>
    public class Range
    {
        private readonly Topic centralTopic;

        internal Range(Topic centralTopic)
        {
            this.centralTopic = centralTopic;
        }

        /// <summary>The topic with this Guid, or null.</summary>
        public Topic FindByGuid(string Guid)
        {
            return Find(centralTopic, Guid);
        }

        private static Topic Find(Topic topic, string guid)
        {
            if (topic.Guid == guid)
            {
                return topic;
            }
            foreach (Topic subTopic in topic.AllSubTopics)
            {
                Topic found = Find(subTopic, guid);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class Topic
    {
        private readonly Topics allSubTopics = new Topics();
        private readonly Task task = new Task();
        private readonly Notes notes = new Notes();

        public string Text { get; set; }
        public string Guid { get; internal set; }

        /// <summary>True when a map filter hides this topic.</summary>
        public bool Filtered { get; set; }

        public Topics AllSubTopics { get { return allSubTopics; } }
        public Task Task { get { return task; } }
        public Notes Notes { get { return notes; } }

        /// <summary>Adds a subtopic after the others, as a user does in the map.</summary>
        public Topic AddSubTopic(string Text)
        {
            Topic topic = new Topic { Text = Text, Guid = System.Guid.NewGuid().ToString() };
            allSubTopics.Add(topic);
            return topic;
        }
    }

    /// <summary>The subtopics of a topic, numbered from 1.</summary>
    public class Topics : IEnumerable
    {
        private readonly List<Topic> topics = new List<Topic>();

        public int Count { get { return topics.Count; } }

        public Topic this[int index]
        {
            get { return topics[index - 1]; }
        }

        internal void Add(Topic topic)
        {
            topics.Add(topic);
        }

        public IEnumerator GetEnumerator()
        {
            return topics.GetEnumerator();
        }
    }

    /// <summary>A topic's task; unset values read as the host gives them.</summary>
    public class Task
    {
        internal static readonly DateTime Unset = DateTime.FromOADate(0);

        public DateTime StartDate { get; set; } = Unset;
        public DateTime DueDate { get; set; } = Unset;
        public int Complete { get; set; } = -1;
        public MmTaskPriority Priority { get; set; }
        public int DurationInHours { get; set; }
        public string Resources { get; set; } = "";
    }

    public class Notes
    {
        public string Text { get; set; } = "";
    }
}
