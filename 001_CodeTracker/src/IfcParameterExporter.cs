/*
 * Fills an element's IFC_GUID or IFC_TYPE_GUID parameter inside Revit transactions. The value
 * comes either from the element's export id, encoded as a 22-character string, or from the
 * parameter's current value. WriteElementValues handles a batch under one transaction and collects
 * messages in the caller's list. TryWriteElementValue handles one element in a subtransaction and
 * keeps a value that already passes IsValidIfcGuid. CheckCheckoutStatus separately reports whether
 * a workshared element is stale in central or owned by another user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.UI;
using CodeTracker;
using CommonUtils;

internal class IfcParameterExporter
{
	/// <summary>
	/// ConvertToIfcGuid indexes this table with base-64 digits from 0 to 63, so it must hold at
	/// least 64 characters.
	/// </summary>
	private static readonly string IfcGuidCharacters = ResourceStrings.LookupString(36422);

	public static bool WriteElementValues(UIDocument uiDocument, IEnumerable<Element> elements, bool useExportId, bool instanceGuid, List<string> errors)
	{
		int writtenCount = 0;
		// The parameter chosen by instanceGuid is both the one read and the one written.
		ElementId parameterId = new ElementId(instanceGuid ? BuiltInParameter.IFC_GUID : BuiltInParameter.IFC_TYPE_GUID);
		using (Transaction transaction = new Transaction(uiDocument.Document, ResourceStrings.LookupString(36244)))
		{
			TransactionStatus transactionStatus = transaction.Start();
			for (int i = 0; i < elements.Count(); i++)
			{
				// Null entries are skipped with no message, while unavailable elements add the
				// message from ElementIsAvailable.
				if (elements.ElementAt(i) == null)
				{
					continue;
				}
				if (!SharedParameterFactory.ElementIsAvailable(elements.ElementAt(i), out string availabilityMessage))
				{
					errors.Add(availabilityMessage);
					continue;
				}
				string value;
				if (useExportId)
				{
					value = ConvertToIfcGuid(ExportUtils.GetExportId(elements.ElementAt(i).Document, elements.ElementAt(i).Id));
				}
				else
				{
					// createIfInvalid stays false here, so the current value is written back as it
					// is, even when it is empty or malformed.
					BuiltInParameter parameter = instanceGuid ? BuiltInParameter.IFC_GUID : BuiltInParameter.IFC_TYPE_GUID;
					value = GetParameterValue(elements.ElementAt(i).get_Parameter(parameter));
				}
				try
				{
					ExporterIFCUtils.AddValueString(elements.ElementAt(i), parameterId, value);
				}
				catch
				{
					// A failed write is logged with the element id and the loop goes on, and the
					// transaction is still committed for the rest.
					errors.Add(ResourceStrings.LookupString(36231) + elements.ElementAt(i).Id);
					continue;
				}
				writtenCount++;
			}
			transaction.Commit();
			return true;
		}
	}

	public static bool TryWriteElementValue(Element element, bool useExportId, bool instanceGuid)
	{
		int writtenCount = 0;
		BuiltInParameter parameter = (instanceGuid ? BuiltInParameter.IFC_GUID : BuiltInParameter.IFC_TYPE_GUID);
		ElementId parameterId = new ElementId(parameter);
		// A SubTransaction needs a Transaction already open on the document, so callers must start
		// one first.
		if (!SharedParameterFactory.ElementIsAvailable(element, out var _))
		{
			return false;
		}
		// Keeping a value that is already valid means repeated calls leave the element's GUID
		// unchanged.
		if (IsValidIfcGuid(SharedParameterFactory.GetStringParameter(element, parameter)))
		{
			return true;
		}
		// A missing or unset parameter gives an empty string, and only a present but invalid value
		// is replaced by a new random GUID.
		string value = ((!useExportId) ? GetParameterValue(element.get_Parameter(parameter), true) : ConvertToIfcGuid(ExportUtils.GetExportId(element.Document, element.Id)));
		using (SubTransaction subTransaction = new SubTransaction(element.Document))
		{
			subTransaction.Start();
			try
			{
				ExporterIFCUtils.AddValueString(element, parameterId, value);
			}
			catch
			{
				subTransaction.RollBack();
				return false;
			}
			writtenCount++;
			subTransaction.Commit();
		}
		return true;
	}

	public static bool CheckCheckoutStatus(Document document, ElementId elementId, out string message)
	{
		string text = string.Empty;
		message = text;
		if (document.IsWorkshared)
		{
			// On documents that are not workshared, the method returns true with an empty message.
			ModelUpdatesStatus modelUpdatesStatus = WorksharingUtils.GetModelUpdatesStatus(document, elementId);
			if (modelUpdatesStatus == ModelUpdatesStatus.DeletedInCentral || modelUpdatesStatus == ModelUpdatesStatus.UpdatedInCentral)
			{
				message = text + ModelUpdatesStatus.UpdatedInCentral.ToString() + ResourceStrings.LookupString(36448) + elementId.IntegerValue.ToString() + ResourceStrings.LookupString(36455);
				return false;
			}
			// This overload puts the owning user's name into message, and the code then appends
			// text to it.
			if (WorksharingUtils.GetCheckoutStatus(document, elementId, out message) == CheckoutStatus.OwnedByOtherUser)
			{
				message = text + message + ResourceStrings.LookupString(36453);
				return false;
			}
		}
		return true;
	}

	public static string GetParameterValue(Parameter parameter, bool createIfInvalid = false)
	{
		if (!TryGetParameterValue(parameter, out var stringValue))
		{
			return string.Empty;
		}
		if (!IsValidIfcGuid(stringValue) && createIfInvalid)
		{
			stringValue = ConvertToIfcGuid(Guid.NewGuid());
		}
		return stringValue;
	}

	private static string ConvertToIfcGuid(Guid guid)
	{
		byte[] bytes = guid.ToByteArray();
		ulong[] groups = new ulong[6];
		// ToByteArray stores the first three GUID fields little-endian, so bytes 3..0, 5..4 and
		// 7..6 are read in reverse to rebuild them in order.
		groups[0] = bytes[3];
		groups[1] = bytes[2] * 65536ul + bytes[1] * 256ul + bytes[0];
		groups[2] = bytes[5] * 65536ul + bytes[4] * 256ul + bytes[7];
		groups[3] = bytes[6] * 65536ul + bytes[8] * 256ul + bytes[9];
		groups[4] = bytes[10] * 65536ul + bytes[11] * 256ul + bytes[12];
		groups[5] = bytes[13] * 65536ul + bytes[14] * 256ul + bytes[15];
		char[] result = new char[22];
		int offset = 0;
		// Group 0 holds one byte, at most 255 = 3*64+63, which fits in two base-64 digits. Each
		// three-byte group is at most 16777215 = 64^4-1, which fits in four digits, for 2+5*4 = 22
		// characters in all.
		for (int group = 0; group < 6; group++)
		{
			int length = ((group == 0) ? 2 : 4);
			for (int k = 0; k < length; k++)
			{
				// Digits are written from the right end of each slot, so the most significant
				// digit comes first.
				result[offset + length - k - 1] = IfcGuidCharacters[(int)(groups[group] % 64ul)];
				groups[group] /= 64ul;
			}
			offset += length;
		}
		return new string(result);
	}

	private static bool IsValidIfcGuid(string value)
	{
		if (value == null)
		{
			return false;
		}
		int length = value.Length;
		if (length != 22)
		{
			return false;
		}
		// Only the first character is limited further, to '0' through '3'. The others may be any
		// ASCII digit or letter, '_' or '$'.
		if (value[0] < '0' || value[0] > '3')
		{
			return false;
		}
		foreach (char c in value)
		{
			if (c < '0' || c > '9')
			{
				if (c >= 'A' && c <= 'Z')
				{
					continue;
				}
				if (c >= 'a' && c <= 'z')
				{
					continue;
				}
				if (c == '_' || c == '$')
				{
					continue;
				}
				return false;
			}
		}
		return true;
	}

	private static bool TryGetParameterValue(Parameter parameter, out string value)
	{
		string stringValue = string.Empty;
		value = stringValue;
		if (parameter == null)
		{
			return false;
		}
		if (!parameter.HasValue)
		{
			return false;
		}
		// Every supported storage type reports success, even when AsString returns null.
		// Unsupported types return false and leave the value empty.
		switch (parameter.StorageType)
		{
		case StorageType.Double:
			value = parameter.AsDouble().ToString();
			return true;
		case StorageType.Integer:
			value = parameter.AsInteger().ToString();
			break;
		case StorageType.String:
			value = parameter.AsString();
			break;
		case StorageType.ElementId:
			value = GetElementIdValue(parameter.Element.Document, parameter);
			break;
		default:
			return false;
		}
		return true;
	}

	private static string GetElementIdValue(Document document, Parameter parameter)
	{
		ElementId elementId = parameter.AsElementId();
		// An invalid id gives an empty string, which TryGetParameterValue still counts as success.
		if (elementId == ElementId.InvalidElementId)
		{
			return string.Empty;
		}
		int integerValue = elementId.IntegerValue;
		string valueText;
		// A non-negative id names a real element, shown as its family name plus the looked-up
		// separator plus its name when the element or its type has a family name. A negative id is
		// shown through AsValueString.
		if (integerValue >= 0)
		{
			Element element = document.GetElement(elementId);
			valueText = element?.Name;
			if (!string.IsNullOrEmpty(valueText))
			{
				string familyName = ((!(element is ElementType)) ? (document.GetElement(element.GetTypeId()) as ElementType) : (element as ElementType))?.FamilyName;
				if (!string.IsNullOrEmpty(familyName))
				{
					valueText = familyName + ResourceStrings.LookupString(36419) + valueText;
				}
			}
		}
		else
		{
			valueText = parameter.AsValueString();
		}
		if (string.IsNullOrEmpty(valueText))
		{
			// If no name or text came back, the id's own text is used.
			valueText = elementId.ToString();
		}
		return valueText;
	}
}
