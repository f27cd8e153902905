using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace PrileLin.Views
{
    /// <summary>
    /// What the Data tab of a point-cloud view shows in its property grid: the last picked point
    /// and the point counts of the original and selection scenes. The code and the offset from the
    /// design shape are listed only while the picked point has them (Enable/Disable...Setting).
    /// </summary>
    public class PointCloudViewSettings : ICustomTypeDescriptor
    {
        private bool showCode;
        private bool showOffset;

        /// <param name="view">The view whose Data tab shows these values; they are set by it.</param>
        public PointCloudViewSettings(PointCloudView view)
        {
        }

        [Category("Last Point"), DisplayName("X"), ReadOnly(true)]
        public double lastPointX { get; set; }

        [Category("Last Point"), DisplayName("Y"), ReadOnly(true)]
        public double lastPointY { get; set; }

        [Category("Last Point"), DisplayName("Z"), ReadOnly(true)]
        public double lastPointZ { get; set; }

        [Category("Last Point"), DisplayName("Colour"), ReadOnly(true)]
        public Color lastPointColor { get; set; }

        [Category("Last Point"), DisplayName("Code"), ReadOnly(true)]
        public string lastCode { get; set; } = "";

        /// <summary>Offset from the design shape, negative inside it; 1e20 when there is none.</summary>
        [Category("Last Point"), DisplayName("Shape Offset"), ReadOnly(true)]
        public double lastPointOffset { get; set; } = 1e20;

        [Category("Points"), DisplayName("Original Points"), ReadOnly(true)]
        public long originalPoints { get; set; }

        [Category("Points"), DisplayName("Selected Points"), ReadOnly(true)]
        public long selectedPoints { get; set; }

        public void EnableCodeSetting()
        {
            showCode = true;
        }

        public void DisableCodeSetting()
        {
            showCode = false;
        }

        public void EnableOffsetSetting()
        {
            showOffset = true;
        }

        public void DisableOffsetSetting()
        {
            showOffset = false;
        }

        #region ICustomTypeDescriptor
        // The property grid asks for the properties through TypeDescriptor; the code and offset
        // rows are left out while they are disabled. Everything else is the default description.

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            PropertyDescriptor[] shown = TypeDescriptor.GetProperties(this, attributes, true).Cast<PropertyDescriptor>()
                .Where(p => (showCode || p.Name != nameof(lastCode)) && (showOffset || p.Name != nameof(lastPointOffset)))
                .ToArray();
            return new PropertyDescriptorCollection(shown);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public AttributeCollection GetAttributes() => TypeDescriptor.GetAttributes(this, true);
        public string GetClassName() => TypeDescriptor.GetClassName(this, true);
        public string GetComponentName() => TypeDescriptor.GetComponentName(this, true);
        public TypeConverter GetConverter() => TypeDescriptor.GetConverter(this, true);
        public EventDescriptor GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
        public PropertyDescriptor GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(this, true);
        public object GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
        public EventDescriptorCollection GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
        public EventDescriptorCollection GetEvents() => TypeDescriptor.GetEvents(this, true);
        public object GetPropertyOwner(PropertyDescriptor pd) => this;
        #endregion
    }
}
