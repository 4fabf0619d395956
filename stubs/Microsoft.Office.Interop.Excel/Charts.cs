// Stand-in for Microsoft Excel's interop assembly: chart objects of a worksheet.
// Excel is a host program that is not available here. A chart reads and writes its title and axes
// straight in the chart's XML (c:title, c:scaling min/max/orientation, c:majorUnit, c:minorUnit,
// c:tickLblPos), so what the code sets is what the saved workbook holds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using A = DocumentFormat.OpenXml.Drawing;
using C = DocumentFormat.OpenXml.Drawing.Charts;

namespace Microsoft.Office.Interop.Excel
{
    public class ChartObjects : IEnumerable
    {
        private readonly _Worksheet sheet;

        internal ChartObjects(_Worksheet sheet)
        {
            this.sheet = sheet;
        }

        public int Count => sheet.ChartList.Count;

        public IEnumerator GetEnumerator() => sheet.ChartList.ToArray().GetEnumerator();
    }

    public class ChartObject
    {
        internal ChartObject(string name, ChartPart part)
        {
            Name = name;
            Chart = new Chart(part);
        }

        /// <summary>The name Excel shows for the chart (the drawing's cNvPr name, e.g. "Chart 1").</summary>
        public string Name { get; }

        public Chart Chart { get; }
    }

    public class Chart
    {
        private readonly ChartPart part;
        private readonly Dictionary<int, Axis> axes = new Dictionary<int, Axis>();

        internal Chart(ChartPart part)
        {
            this.part = part;
        }

        private C.Chart Xml => part.ChartSpace.GetFirstChild<C.Chart>();

        /// <summary>Like Excel, a chart without a title has no ChartTitle (COMException).</summary>
        public ChartTitle ChartTitle => new ChartTitle(Xml.Title ?? throw Com.Error("The chart has no title."));

        /// <summary>
        /// The primary category (X) or value (Y) axis: the first and the second axis of the plot area's first
        /// chart group. Returns object, as Excel does.
        /// </summary>
        public object Axes(object Type, XlAxisGroup AxisGroup = XlAxisGroup.xlPrimary)
        {
            if (Com.IsMissing(Type) || AxisGroup != XlAxisGroup.xlPrimary)
                throw new NotSupportedException("This Excel stand-in answers Axes only for one primary axis.");
            int type = Convert.ToInt32(Type);
            if (axes.TryGetValue(type, out Axis axis))
                return axis;

            C.PlotArea plot = Xml.PlotArea;
            OpenXmlElement group = plot.ChildElements.FirstOrDefault(e => e.Elements<C.AxisId>().Any());
            uint? id = group?.Elements<C.AxisId>().ElementAtOrDefault(type - 1)?.Val?.Value;
            var xml = (OpenXmlCompositeElement)plot.ChildElements.FirstOrDefault(e =>
                (e is C.ValueAxis || e is C.CategoryAxis || e is C.DateAxis || e is C.SeriesAxis)
                && e.GetFirstChild<C.AxisId>()?.Val?.Value == id);
            if (id == null || xml == null)
                throw Com.Error("The chart has no such axis.");
            return axes[type] = new Axis(xml);
        }
    }

    public class ChartTitle
    {
        private readonly C.Title xml;

        internal ChartTitle(C.Title xml)
        {
            this.xml = xml;
        }

        public string Text
        {
            get => TitleText.Get(xml);
            set => TitleText.Set(xml, value);
        }
    }

    public class AxisTitle
    {
        private readonly C.Title xml;

        internal AxisTitle(C.Title xml)
        {
            this.xml = xml;
        }

        public string Text
        {
            get => TitleText.Get(xml);
            set => TitleText.Set(xml, value);
        }

        /// <summary>Position in points; kept in memory only (the chart's layout is not computed here).</summary>
        public double Left { get; set; }

        public double Top { get; set; }
    }

    public class Axis
    {
        private readonly OpenXmlCompositeElement xml;
        private AxisTitle title;

        internal Axis(OpenXmlCompositeElement xml)
        {
            this.xml = xml;
        }

        private C.Scaling Scaling => xml.GetFirstChild<C.Scaling>();

        /// <summary>Like Excel, an axis without a title has no AxisTitle (COMException).</summary>
        public AxisTitle AxisTitle => title ?? (title = new AxisTitle(xml.GetFirstChild<C.Title>() ?? throw Com.Error("The axis has no title.")));

        public double MaximumScale
        {
            get => Scaling.MaxAxisValue?.Val?.Value ?? 0;
            set => Scaling.MaxAxisValue = new C.MaxAxisValue { Val = value };
        }

        public double MinimumScale
        {
            get => Scaling.MinAxisValue?.Val?.Value ?? 0;
            set => Scaling.MinAxisValue = new C.MinAxisValue { Val = value };
        }

        /// <summary>True while the file gives no c:max; setting true removes it.</summary>
        public bool MaximumScaleIsAuto
        {
            get => Scaling.MaxAxisValue == null;
            set { if (value) Scaling.MaxAxisValue = null; }
        }

        /// <summary>True while the file gives no c:min; setting true removes it.</summary>
        public bool MinimumScaleIsAuto
        {
            get => Scaling.MinAxisValue == null;
            set { if (value) Scaling.MinAxisValue = null; }
        }

        public double MajorUnit
        {
            get => xml.GetFirstChild<C.MajorUnit>()?.Val?.Value ?? 0;
            set => PutUnit(new C.MajorUnit { Val = value });
        }

        public double MinorUnit
        {
            get => xml.GetFirstChild<C.MinorUnit>()?.Val?.Value ?? 0;
            set => PutUnit(new C.MinorUnit { Val = value });
        }

        /// <summary>True while the file gives no c:majorUnit; setting true removes it.</summary>
        public bool MajorUnitIsAuto
        {
            get => xml.GetFirstChild<C.MajorUnit>() == null;
            set { if (value) xml.RemoveAllChildren<C.MajorUnit>(); }
        }

        /// <summary>True while the file gives no c:minorUnit; setting true removes it.</summary>
        public bool MinorUnitIsAuto
        {
            get => xml.GetFirstChild<C.MinorUnit>() == null;
            set { if (value) xml.RemoveAllChildren<C.MinorUnit>(); }
        }

        /// <summary>Values from maximum to minimum (c:orientation maxMin).</summary>
        public bool ReversePlotOrder
        {
            get => Scaling.Orientation?.Val?.Value == C.OrientationValues.MaxMin;
            set => Scaling.Orientation = new C.Orientation { Val = value ? C.OrientationValues.MaxMin : C.OrientationValues.MinMax };
        }

        public XlTickLabelPosition TickLabelPosition
        {
            get
            {
                C.TickLabelPositionValues? position = xml.GetFirstChild<C.TickLabelPosition>()?.Val?.Value;
                if (position == C.TickLabelPositionValues.High) return XlTickLabelPosition.xlTickLabelPositionHigh;
                if (position == C.TickLabelPositionValues.Low) return XlTickLabelPosition.xlTickLabelPositionLow;
                if (position == C.TickLabelPositionValues.None) return XlTickLabelPosition.xlTickLabelPositionNone;
                return XlTickLabelPosition.xlTickLabelPositionNextToAxis;
            }
            set
            {
                C.TickLabelPositionValues position =
                    value == XlTickLabelPosition.xlTickLabelPositionHigh ? C.TickLabelPositionValues.High
                    : value == XlTickLabelPosition.xlTickLabelPositionLow ? C.TickLabelPositionValues.Low
                    : value == XlTickLabelPosition.xlTickLabelPositionNone ? C.TickLabelPositionValues.None
                    : C.TickLabelPositionValues.NextTo;
                C.TickLabelPosition element = xml.GetFirstChild<C.TickLabelPosition>();
                if (element != null)
                    element.Val = position;
                else
                    InsertBefore(new C.TickLabelPosition { Val = position }, typeof(C.ChartShapeProperties), typeof(C.TextProperties), typeof(C.CrossingAxis));
            }
        }

        /// <summary>Only a value axis has units (Excel refuses them on a category axis).</summary>
        private void PutUnit(OpenXmlElement unit)
        {
            if (!(xml is C.ValueAxis))
                throw Com.Error("Only a value axis has MajorUnit and MinorUnit.");
            OpenXmlElement old = unit is C.MajorUnit ? (OpenXmlElement)xml.GetFirstChild<C.MajorUnit>() : xml.GetFirstChild<C.MinorUnit>();
            if (old != null)
                xml.ReplaceChild(unit, old);
            else if (unit is C.MajorUnit)
                InsertBefore(unit, typeof(C.MinorUnit), typeof(C.DisplayUnits), typeof(C.ExtensionList));
            else
                InsertBefore(unit, typeof(C.DisplayUnits), typeof(C.ExtensionList));
        }

        /// <summary>Keeps the schema's order: puts the element before the first of the given kinds, else last.</summary>
        private void InsertBefore(OpenXmlElement element, params Type[] following)
        {
            OpenXmlElement next = xml.ChildElements.FirstOrDefault(e => following.Contains(e.GetType()));
            if (next != null)
                xml.InsertBefore(element, next);
            else
                xml.Append(element);
        }
    }

    /// <summary>The text of a chart or axis title (c:tx/c:rich).</summary>
    internal static class TitleText
    {
        internal static string Get(C.Title title)
        {
            C.ChartText text = title.ChartText;
            if (text?.RichText != null)
                return string.Join("\n", text.RichText.Elements<A.Paragraph>().Select(p => string.Concat(p.Descendants<A.Text>().Select(t => t.Text))));
            if (text?.StringReference != null)
                return string.Concat(text.StringReference.Descendants<C.NumericValue>().Select(v => v.Text));
            return string.Empty;
        }

        /// <summary>Replaces the text by one run, keeping the first run's and paragraph's formatting.</summary>
        internal static void Set(C.Title title, string value)
        {
            C.RichText old = title.ChartText?.RichText;
            var paragraph = new A.Paragraph();
            OpenXmlElement paragraphProperties = old?.Descendants<A.ParagraphProperties>().FirstOrDefault();
            if (paragraphProperties != null)
                paragraph.Append(paragraphProperties.CloneNode(true));
            var run = new A.Run();
            OpenXmlElement runProperties = old?.Descendants<A.RunProperties>().FirstOrDefault();
            if (runProperties != null)
                run.Append(runProperties.CloneNode(true));
            run.Append(new A.Text(value ?? string.Empty));
            paragraph.Append(run);
            var rich = new C.RichText(
                old?.GetFirstChild<A.BodyProperties>()?.CloneNode(true) ?? new A.BodyProperties(),
                old?.GetFirstChild<A.ListStyle>()?.CloneNode(true) ?? new A.ListStyle(),
                paragraph);
            title.ChartText = new C.ChartText(rich);
        }
    }
}
