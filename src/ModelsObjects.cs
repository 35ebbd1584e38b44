using System;
using System.Collections.Generic;

namespace soldier {

	/********************/
	/* Models Structure */
	/********************/

	public enum eventMinigamesID
	{
		/// <summary>
		/// Values count up from zero in declaration order, so inserting a member renumbers every
		/// minigame after it.
		/// </summary>
		BIKE,
		RACE,
		SNOWBOARD,
		CONDOR,
		SUBMARINE,
		SPEED,
		SNOWBOARD_GOLD
	};

	/***********************/
	/* Bit Depth Functions */
	/***********************/

	public enum zlen
	{
		/// <summary>
		/// Each value is the field width in bytes, so it can be used directly as a read length or
		/// offset step.
		/// </summary>
		Z_BYTE = 1,
		Z_WORD = 2,
		Z_DWRD = 4
	};

	public enum eAsciiTable
	{
		/// <summary>
		/// Starts at 1 so that 0 is not a valid table and KERNEL is 2.
		/// </summary>
		FIELD = 1,
		KERNEL
	};

	/**************/
	/* Kernel.bin */
	/**************/

	public enum kernelSections
	{
		/// <summary>
		/// Numbering starts at 9 and each following section takes the next value, so CommandDescr
		/// is 9, KeyItemDescr is 16 and SummonName is 26; reordering members shifts every section
		/// index after the change.
		/// </summary>
		CommandDescr = 9,
		MagicDescr,
		ItemDescr,
		WeaponDescr,
		ArmorDescr,
		AccessoryDescr,
		MateriaDescr,
		KeyItemDescr,
		CommandName,
		MagicName,
		ItemName,
		WeaponName,
		ArmorName,
		AccessoryName,
		MateriaName,
		KeyItemName,
		BattleText,
		SummonName,
	};
	
	/*******************/
	/* Global Models.* */
	/*******************/
	
	public enum globalModelID
	{
		/// <summary>
		/// Nobody holds 0, so Cloud is 1 and Vincent is 9; this order differs from
		/// eventPartyCharactersID and dialsCharactersID.
		/// </summary>
		Nobody,
		Cloud,
		Aerith,
		Barret,
		Tifa,
		Red13,
		Cid,
		Yuffie,
		CaitSith,
		Vincent
	};
	
	
	/// <summary>
	/// Values are explicit so that they stay stable if codes are added or reordered.
	/// </summary>
	public enum eErrorCodes {
		NO_ERROR = 0,
		FILE_NOT_FOUND = 1,

		ILLEGAL_ENTITY = 2,
		ILLEGAL_SIZE = 3,

		NOT_LZSS = 4
	}
	
	/// <summary>
	/// Field order and widths give a 12-byte header: a 4-byte size followed by four 2-byte values.
	/// </summary>
	internal struct StrMIM
	{
		public UInt32 size;
		public UInt16 x;
		public UInt16 y;
		public UInt16 w;
		public UInt16 h;
	}

	/// <summary>
	/// The counts and offsets are raw header values; _channels holds the decoded frames built from
	/// data.
	/// </summary>
	public struct StrModelAnimation {
		internal UInt16 num_frames;
		internal byte num_channels;
		internal byte num_frames_translation;
		internal byte num_static_translation;
		internal byte num_frames_rotation;
		internal UInt16 offset_frames_translation;
		internal UInt16 offset_static_translation;
		internal UInt16 offset_frames_rotation;
		internal uint offset_data;
		internal byte[] data;
		public List<StrModelChannel> _channels;
	}

	public struct StrModelBone {
		public Int16 length;
		/// <summary>
		/// A C# char is two bytes wide, so this field is not a direct byte-for-byte image of a
		/// one-byte file field.
		/// </summary>
		public char parent;
		public byte has_mesh;
	}

	public struct StrModelChannel {
		public List<StrModelFrame> _frames;
	}

	/// <summary>
	/// Rotations are floats while translations stay as signed 16-bit integers, so only the
	/// rotations hold converted values.
	/// </summary>
	public struct StrModelFrame {
		public float rotation_x;
		public float rotation_y;
		public float rotation_z;
		public Int16 translation_x;
		public Int16 translation_y;
		public Int16 translation_z;
	}
	
	/**********************/
	/* Models Part Header */
	/**********************/

	public struct StrModelPart {
		/// <summary>
		/// Field order follows the part header layout; moving or retyping a field breaks any reader
		/// that fills them in sequence.
		/// </summary>
		internal byte unk;
		/** Which bone is this part connected to ? **/
		public byte bone_index;
		/** Number of vertex coordinates **/
		internal byte num_vertex;
		/** Number of texture coordinates **/
		internal byte num_texcoord;
		/** Number of textured Quad polygons with color multiplier **/
		internal byte num_quad_color_tex;
		/** Number of textured Tri polygons with color multiplier **/
		internal byte num_tri_color_tex;
		/** Number of textured Quad polygons **/
		internal byte num_quad_mono_tex;
		/** Number of textured Tri polygons **/
		internal byte num_tri_mono_tex;
		/** Number of untextured Tri polygons **/
		internal byte num_tri_mono;
		/** Number of untextured Quad polygons **/
		internal byte num_quad_mono;
		/** Number of colored Tri polygons **/
		internal byte num_tri_color;
		/** Number of colored Quad polygons **/
		internal byte num_quad_color;
		/** Total number of triangle/quad polygons (tri=3/quad=4) **/
		internal UInt16 num_flags;
		/** Offset to polygon definitions (in bytes) **/
		internal UInt16 offset_poly;
		/** Offset to texture coordinates (in bytes) **/
		internal UInt16 offset_texcoord;
		/** Offset to polygon flags (in bytes) **/
		internal UInt16 offset_flags;
		/** Offset to the next part (in bytes) **/
		internal UInt16 offset_control;
		internal UInt16 buffer_size;
		/** Offset to start of vertex data (in bytes) **/
		internal UInt32 offset_vertex;
		internal uint offset_prec;

		/// <summary>
		/// The lists below are decoded from data, using the counts and offsets above.
		/// </summary>
		public byte[] data;
		public List<StrVertex> vertices;
		public List<StrTexcoord> texcoords;
		public List<StrColorTex[]> quad_color_tex;
		public List<StrColorTex[]> tri_color_tex;
		public List<StrMonoTex[]> quad_mono_tex;
		public List<StrMonoTexCommun> quad_mono_tex_commun;
		public List<StrMonoTex[]> tri_mono_tex;
		public List<StrMonoTexCommun> tri_mono_tex_commun;
		public List<StrMono[]> tri_mono;
		public List<StrMonoCommun> tri_mono_commun;
		public List<StrMono[]> quad_mono;
		public List<StrMonoCommun> quad_mono_commun;
		public List<StrColor[]> tri_color;
		public List<StrColor[]> quad_color;
	}

	public enum eventWindowCornersID {
		TopLeft,
		BottomLeft,
		TopRight,
		BottomRight
	}

	public enum eventWindowMode {
		Normal,
		NoBackground,
		TransparentBackground
	}

	public enum eventWindowSpecial {
		NONE,
		CLOCK,
		NUMERIC
	}

	/********************/
	/* Models Structure */
	/********************/
	
	/*   Order: object
	 *      num_models :: following models headers addresses (8 bytes)
	 * modelsID :: models headers addresses
	 * for modelID:
	 *      size_models :: size of model (4 bytes)
	 *      psx_memory  :: placer in PSX Memory, where loaded. No relation with the placement in file
	 * modelsbin[modelID]    :: the models
	 */
	/** Models Header **/
	public struct StrModelsHeader {
		/// <summary>
		/// Per the layout note above, this is a load address and not a position inside the file.
		/// </summary>
		internal uint psx_memory;
		internal uint num_models;
		internal uint size_section2;
		internal byte[] unk;
	}

	/* Mono-coloured Vertice */
	public struct StrMono {
		/** Coordinate ID for Mono-Coloured Vertices **/
		public byte v;
	}

	/* Mono-coloured Vertice, Common Colour */
	public struct StrMonoCommun {
		/// <summary>
		/// Used when all polygons in a group share one colour; n identifies the polygon.
		/// </summary>
		public StrBaseColor c;
		/** Polygon ID for Mono-Coloured Vertices with Same Colour for All Polygons **/
		public byte n;
	}

	/* Textured Vertices */
	public struct StrMonoTex {
		public byte v;
		public byte t;
	}

	/* Textured Vertices, Common Colour */
	public struct StrMonoTexCommun {
		public StrBaseColor c;
		public byte n;
	}

	/* Texture Coordinates */
	public struct StrTexcoord {
		public byte u;
		public byte v;
	}

	public struct StrVertex {
		public Int16 x;
		public Int16 y;
		public Int16 z;
	}
	
	/** Characters Dials Skins **/
	public enum dialsCharactersID {
		/// <summary>
		/// Numbering starts at 234 and follows declaration order, so Cid is 242; this order differs
		/// from globalModelID.
		/// </summary>
		Cloud = 234,
		Barret,
		Tifa,
		Aerith,
		Red13,
		Yuffie,
		CaitSith,
		Vincent,
		Cid
	}
	
	internal struct StrParamTile {
		public UInt16 group;
		public byte param;
		public byte blending;
		public byte state;
	}

	/** BSX File Header **/
	public struct StrFileHeader {
		public UInt32 size_file;
		public UInt32 offset_section2;
	}

	/* Colour of a vertex or a polygon */
	public struct StrBaseColor {
		public byte r;
		public byte g;
		public byte b;
	}

	/* Coloured Vertices */
	public struct StrColor {
		public byte v;
		public byte n;
		public StrBaseColor c;
	}

	/* Coloured and Textured Vertices */
	public struct StrColorTex {
		public byte v;
		public byte n;
		public byte t;
		public StrBaseColor c;
	}

	/** Call of a script by another one **/
	public struct StrCall {
		public UInt16 entity;
		public UInt16 script;
		public UInt16 evt;
	}

	/** data_areaXX of a field file **/
	public struct StrDataArea {
		public Byte[] data;
		public UInt32 size;
	}

	/** Background tile: where it is drawn and where it is taken from **/
	internal struct StrLayer1Tile {
		public Int16 cibleX;
		public Int16 cibleY;
		public Byte srcX;
		public Byte srcY;
		public UInt16 palID;
	}

	/** Background tile: texture page and colour depth **/
	internal struct StrLayer2Tile {
		public Byte page_x;
		public Byte page_y;
		public Byte deph;
	}

	/** window.bin font section **/
	public struct StrFont {
		public Byte[] header;
		public Byte[] clut;
		public Byte[] picHeader;
		public Byte[] picData;
	}

	/** Files tables of the disc image that UpdateFile rewrites **/
	public enum FatFile {
		FIELD = 0,
		YAMADA = 1
	}
}
