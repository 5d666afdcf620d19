/*
 * Lets a PropertyGrid show a list of CustomProperty rows as if they were the properties of one
 * object. Each call to GetProperties builds a new descriptor for every visible row, and that
 * descriptor reads and writes the CustomProperty's Value directly, so an edit in the grid lands in
 * the very object the caller added. Rows marked not visible stay in the list but never get a
 * descriptor. The other ICustomTypeDescriptor members hand over to TypeDescriptor with
 * noCustomTypeDesc set to true, which describes the class itself instead of calling back into
 * these methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace UploadrXL
{
	/// <summary>
	/// The object the properties grid shows for a photo: a row for each visible CustomProperty.
	/// </summary>
	public class PhotoProperties : ICustomTypeDescriptor
	{
		private List<CustomProperty> properties = new List<CustomProperty>();

		public void Add(CustomProperty property)
		{
			properties.Add(property);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// The attributes filter is not applied: every visible row is returned, in the order it
			// was added.
			return new PropertyDescriptorCollection(properties.Where(p => p.Visible).Select(p => new CustomPropertyDescriptor(p)).ToArray());
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return GetProperties(null);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Every descriptor's component is this object, so the grid passes it back into
			// GetValue and SetValue, which do not use it.
			return this;
		}

		public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
		public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
		public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
		public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
		public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
		public PropertyDescriptor GetDefaultProperty() { return null; }
		public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
		public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
		public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }

		private class CustomPropertyDescriptor : PropertyDescriptor
		{
			private CustomProperty property;

			// The grid sorts rows by category and name: the editable rows, sent to Flickr, come
			// first, the photo's own read-only data after them.
			public CustomPropertyDescriptor(CustomProperty property) : base(property.Name, new Attribute[] { new CategoryAttribute(property.ReadOnly ? "Photo" : "Flickr") })
			{
				this.property = property;
			}

			public override Type ComponentType { get { return typeof(PhotoProperties); } }
			public override bool IsReadOnly { get { return property.ReadOnly; } }
			/// <summary>
			/// A null value is typed as string so the grid still has a type to edit it with;
			/// otherwise the type follows the current value, which can change after SetValue.
			/// </summary>
			public override Type PropertyType { get { return property.Value == null ? typeof(string) : property.Value.GetType(); } }

			// A list of keywords is shown as one line, the keywords parted by commas.
			public override TypeConverter Converter
			{
				get { return property.Value is string[] ? new KeywordsConverter() : base.Converter; }
			}

			public override object GetValue(object component)
			{
				return property.Value;
			}

			public override void SetValue(object component, object value)
			{
				property.Value = value;
				// Raises the descriptor's value-changed handlers so that listeners see the edit.
				OnValueChanged(component, EventArgs.Empty);
			}

			public override bool CanResetValue(object component) { return false; }
			public override void ResetValue(object component) { }
			/// <summary>
			/// Never reports a value as changed from its default, so the grid draws no value in
			/// bold.
			/// </summary>
			public override bool ShouldSerializeValue(object component) { return false; }
		}

		private class KeywordsConverter : TypeConverter
		{
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				string[] keywords = value as string[];
				// Only a string array converted to string is joined, so {"beach", "sunset"}
				// becomes "beach, sunset"; anything else goes to the base converter.
				if (destinationType == typeof(string) && keywords != null) return string.Join(", ", keywords);
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
