/*
 * Extends the WinForms collection editor so its dialog records whether it was left through the OK
 * or Cancel button. Each new dialog resets Exiting to true, and a click on either button clears
 * it.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows.Forms;

namespace PrileLin.Services
{
    public class CustomCollectionEditor : CollectionEditor
    {
        /// <summary>
        /// This stays true after the dialog closes only if neither OK nor Cancel was clicked, for
        /// example when the window is closed some other way.
        /// </summary>
        public bool Exiting = true;

        public CustomCollectionEditor(Type type)
          : base(type)
        { }

        protected override CollectionForm CreateCollectionForm()
        {
            Exiting = true;
            CollectionForm collectionForm = base.CreateCollectionForm();
            TableLayoutPanel tableLayoutPanel = collectionForm.Controls[0] as TableLayoutPanel;
            collectionForm.Controls.Find("okButton", true).First().Click +=
              (sender, e) => { Exiting = false; };
            collectionForm.Controls.Find("cancelButton", true).First().Click +=
              (sender, e) => { Exiting = false; };
            ((ListBox)tableLayoutPanel.Controls[4]).SelectedIndexChanged +=
              (sender, e) => { };
            collectionForm.FormClosing += (sender, e) => { };
            return collectionForm;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return base.EditValue(context, provider, value);
        }
    }
}
