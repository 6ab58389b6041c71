/*
 * Contracts for duplicate code detection. Matching strategies compare single elements or element
 * collections. Settings map relevant nodes to vector components and decide significance, distance
 * and merge windows. Vector data stores component values by index or by key, and vector lists
 * collect vectors per context. A progress sink reports long-running work and lets it be cancelled.
 */
using System.Collections.Generic;

namespace DevExpress.CodeRush.StructuralParser.CodeAnalysis.Duplication {
	public interface IDuplicateCodeBlockMatchingStrategy {
		DuplicateCodeBlockMatchingResult Match(IElement first, IElement second);
		DuplicateCodeBlockMatchingResult Match(IElementCollection first, IElementCollection second);
	}

	public interface IDuplicateCodeCacheFileService {
		FileSignature GetSignature(string fileName);
		CacheFileSystem CreateCacheFileSystem(string baseStoragePath);
	}

	public interface IDuplicateCodeSettings {
		DuplicateCodeVector CreateVector();
		string[] GetComponentsSpace();
		bool IsRelevantComponent(IElement node);
		object GetComponentKey(IElement node);
		int GetComponentValue(IElement node);
		bool IsSignificantVector(DuplicateCodeVector vector);
		/// <summary>
		/// DistanceIsShort receives the code size alongside the distance, so the threshold it
		/// applies can vary with block size.
		/// </summary>
		bool DistanceIsShort(double codeSize, double distance);
		double GetVectorDistanceForClustering();
		double GetFirstGroupCodeSize();
		int GetMergeWindowLength();
		int GetMaxMergeWindowLength();
		bool CanAddNodeVector(IElement node);

		bool SkipIntersectingVectors { get; }
		bool SkipVectorMerging { get; }
		int SettingsTypeID { get; set; }
	}

	public interface IDuplicateCodeSettingsProvider {
		IDuplicateCodeSettings GetDuplicateCodeSettings();
	}

	/// <summary>
	/// Components can be reached by position or by key. GetComponentIndex turns a key into the
	/// position that GetValue and SetValue take, and ComponentCount with GetComponentKey allows
	/// walking the components by position.
	/// </summary>
	public interface IDuplicateCodeVectorData {
		int GetComponentIndex(object componentKey);
		void SetValueByKey(object componentKey, double value);
		void SetValue(int index, double value);
		double GetValueByKey(object componentKey);
		double GetValue(int index);
		int ComponentCount { get; }
		object GetComponentKey(int i);
	}

	public interface IDuplicateCodeVectorList {
		void AddVectors(IDuplicateCodeVectorList childVectors);
		void AddContextVector(DuplicateCodeVector nodeVector);
		void CloseVectorContext();
		void AddVectorWindow(DuplicateCodeVector mergedVector);
		IDuplicateCodeVectorList CreateInstance();
	}

	public interface ILanguageElementNameFormatter {
		string RemoveFormatting(string name);
		string AddFormatting(string name);
	}

	public interface IRelevantNodeTypes {
		DuplicateCodeVectorSpace CreateVectorSpace();
		IEnumerable<LanguageElementType> GetRelevantNodeTypes();
	}

	/// <summary>
	/// Start receives a count of work items. IsCancelled is read-only, so cancellation is requested
	/// through Cancel and observed by reading the property.
	/// </summary>
	public interface ITaskProgress {
		void Start(int count);
		void UpdateProgress();
		void ShowMessage(string msg);
		void Cancel();
		void ProgressMessage(string msg);

		bool IsCancelled { get; }
	}
}
