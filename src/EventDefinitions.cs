using System;

namespace soldier {
	/****************/
	/* Event Opcode */
	/****************/
	
	/** Available Commands **/
	public enum eventOpCodes : int {
		/// <summary>
		/// Values below 0x100 are one-byte opcodes, so each name must keep the exact byte it
		/// decodes from.
		/// </summary>
		EVT_RET			= 0x00,
		EVT_REQ			= 0x01,
		EVT_REQSW		= 0x02,
		EVT_REQEW		= 0x03,
		EVT_PREQ		= 0x04,
		EVT_PRQSW		= 0x05,
		EVT_PRQEW		= 0x06,
		EVT_RETTO		= 0x07,
		EVT_JOIN		= 0x08,
		EVT_SPLIT		= 0x09,
		EVT_SPTYE		= 0x0A,
		EVT_GPTYE		= 0x0B,
		EVT_UNK01		= 0x0C,
		EVT_UNK02		= 0x0D,
		EVT_DSKCG		= 0x0E,

		/// <summary>
		/// Values in the 0xFF5 to 0xFFF range are its sub-opcodes, formed as 0xFF0 plus the
		/// sub-opcode byte, so EVT_SPECIAL_CLITM is sub-opcode 0x0F.
		/// </summary>
		EVT_SPECIAL		= 0x0F,

		EVT_JMPF		= 0x10,
		EVT_JMPFL		= 0x11,
		EVT_JMPB		= 0x12,
		EVT_JMPBL 		= 0x13,
		EVT_IFUB		= 0x14,
		EVT_IFUBL		= 0x15,
		EVT_IFSW		= 0x16,
		EVT_IFSWL		= 0x17,
		EVT_IFUW		= 0x18,
		EVT_IFUWL		= 0x19,
		EVT_UNK03		= 0x1A,
		EVT_UNK04		= 0x1B,
		EVT_UNK05		= 0x1C,
		EVT_UNK06		= 0x1D,
		EVT_UNK07		= 0x1E,
		EVT_UNK08		= 0x1F,

		EVT_MINIGAME	= 0x20,	/* (not in FF8) */
		EVT_TUTOR		= 0x21,
		EVT_BTMD2		= 0x22,
		EVT_BTRLD		= 0x23,
		EVT_WAIT		= 0x24,	/* Temp is 0-9 maybe, otherwise usage */
		EVT_NFADE		= 0x25,
		EVT_BLINK		= 0x26,	/* (not in FF8) */
		EVT_BGMOVIE		= 0x27,	/* Struct Editor J ?? */
		EVT_KAWAI		= 0x28,	/* Call Sub-opcodes for Transparency, Lighting, Specular... */
		EVT_KAWIW		= 0x29,	/* Struct Editor J ?? */
		EVT_PMOVA		= 0x2A,
		EVT_SLIP		= 0x2B,	/* (not in FF8) Char Model Special Effect */
		EVT_BGPDH		= 0x2C,
		EVT_BGSCR		= 0x2D,

		EVT_WCLS		= 0x2E,
		EVT_WSIZW		= 0x2F,

		EVT_IFKEY		= 0x30,
		EVT_IFKEYON 	= 0x31,
		EVT_IFKEYOFF	= 0x32,
		EVT_UC			= 0x33,	/* Enable/Disable Control */
		EVT_PDIRA		= 0x34,
		EVT_PTURA		= 0x35,
		EVT_WSPCL		= 0x36,
		EVT_WNUMB		= 0x37,
		EVT_STTIM		= 0x38,	/* Reset Clock at this time */
		EVT_GOLDu		= 0x39,	/* Test Character War Medal */
		EVT_GOLDd		= 0x3A,	/* Test Character Card in progress */
		EVT_CHGLD		= 0x3B,	/* Test Gil */

		EVT_HMPMAX1		= 0x3C,	/* Killing Field Button mashing ? */
		EVT_HMPMAX2		= 0x3D,	/* Current Field Level */
		EVT_MHMMX		= 0x3E,	/* (not in FF8) */
		EVT_HMPMAX3		= 0x3F,	/* Killing Field Challenge 2 GL's ? */

		EVT_MESSAGE		= 0x40,	/* 16 lines max */
		EVT_MPARA		= 0x41,	/* Struct Editor J ?? */
		EVT_MPRA2		= 0x42,	/* Struct Editor J ?? */
		EVT_MPNAM		= 0x43,
		EVT_UNK09		= 0x44,
		EVT_MPu			= 0x45,	/* Pay Gil to Change Character Name */
		EVT_UNK10		= 0x46,
		EVT_MPd			= 0x47,	/* Procedure ands Gil Decrement (unused) */

		EVT_ASK			= 0x48,	/* 8 lines max */
		EVT_MENU		= 0x49,
		EVT_MENU2		= 0x4A,
		EVT_BTLTB		= 0x4B,	/* Struct Editor J ?? (not in FF8) */
		EVT_UNK11		= 0x4C,	/* (not in FF8) */
		EVT_HPu			= 0x4D,	/* Heal Character (unused) */
		EVT_UNK12		= 0x4E,
		EVT_HPd			= 0x4F,	/* Damage Character (unused) */

		EVT_WINDOW		= 0x50,	/* 16x16 Tiles Mapping */
		EVT_WMOVE		= 0x51,
		EVT_WMODE		= 0x52,	/* NoBackground = 0x0 -- Normal = 0x3 -- TransparentBackground = 0x6 */
		EVT_WREST		= 0x53,
		EVT_WCLSE		= 0x54,	/* Immediate rows count from 0=closed to 16=full */
		EVT_WROW		= 0x55,
		EVT_GWCOL		= 0x56,	/* Effet only for 16x16 Windows */
		EVT_SWCOL		= 0x57,	/* Effet only for 16x16 Windows */
		EVT_STITM		= 0x58,
		EVT_DLITM		= 0x59,
		EVT_CKITM		= 0x5A,

		EVT_SMTRA		= 0x5B,	/* (not in FF8) */
		EVT_DMTRA		= 0x5C,	/* (not in FF8) */
		EVT_CMTRA		= 0x5D,

		EVT_SHAKE		= 0x5E,
		EVT_NOP			= 0x5F,

		EVT_MAPJUMP		= 0x60,
		EVT_SCRLO		= 0x61,	/* Camera centered on character */
		EVT_SCRLC		= 0x62,	/* Camera single target */
		EVT_SCRLA		= 0x63,	/* Derivatives of 0x62 (Scroll Request) */
		EVT_SCR2D		= 0x64,	/* Camera dual target, flags manipulation */
		EVT_SCRCC		= 0x65,
		EVT_SCR2DC		= 0x66,	/* Camera dual target, algorytmic ?? */
		EVT_SCRLW		= 0x67,	/* Derivatives of 0x62 (Scroll Request) */
		EVT_SCR2DL		= 0x68,	/* Derivatives of 0x64 (Scroll Special) */

		EVT_MPDSP		= 0x69,
		EVT_VWOFT		= 0x6A,
		EVT_FADE		= 0x6B,
		EVT_FADEW		= 0x6C,
		EVT_IDLCK		= 0x6D,	/* Used with 0x6D (Related to DCD) */
		EVT_LSTMP		= 0x6E,
		EVT_SCRLP		= 0x6F,

		EVT_BATTLE		= 0x70,
		EVT_BTLON		= 0x71,
		EVT_BTLMD		= 0x72,
		EVT_PGTDR		= 0x73,	/* Used for side changing and initial direction */
		EVT_GETPC		= 0x74,
		EVT_PXYZI		= 0x75,

		EVT_PLUSi		= 0x76,
		EVT_PLUS2i		= 0x77,
		EVT_MINUSi		= 0x78,
		EVT_MINUS2i		= 0x79,
		EVT_INCi		= 0x7A,
		EVT_INC2i		= 0x7B,
		EVT_DECi		= 0x7C,
		EVT_DEC2i		= 0x7D,

		EVT_TLKON		= 0x7E,
		EVT_RDMSD		= 0x7F,

		EVT_SETBYTE		= 0x80,
		EVT_SETWORD		= 0x81,
		EVT_BITON		= 0x82,
		EVT_BITOFF		= 0x83,
		EVT_BITXOR		= 0x84,

		EVT_PLUS		= 0x85,
		EVT_PLUS2		= 0x86,
		EVT_MINUS		= 0x87,
		EVT_MINUS2		= 0x88,
		EVT_MUL			= 0x89,
		EVT_MUL2		= 0x8A,
		EVT_DIV			= 0x8B,
		EVT_DIV2		= 0x8C,
		EVT_MOD			= 0x8D,
		EVT_MOD2		= 0x8E,
		EVT_AND			= 0x8F,
		EVT_AND2		= 0x90,
		EVT_OR			= 0x91,
		EVT_OR2			= 0x92,
		EVT_XOR			= 0x93,
		EVT_XOR2		= 0x94,
		EVT_INC			= 0x95,
		EVT_INC2		= 0x96,
		EVT_DEC			= 0x97,
		EVT_DEC2		= 0x98,
		EVT_RANDOM		= 0x99,

		EVT_LBYTE		= 0x9A,
		EVT_HBYTE		= 0x9B,
		EVT_2BYTE		= 0x9C,

		EVT_SETX		= 0x9D,
		EVT_GETX		= 0x9E,
		EVT_SEARCHX		= 0x9F,

		EVT_PC			= 0xA0,

		EVT_CHAR		= 0xA1,	/* (not in FF8) */

		EVT_DFANM		= 0xA2,
		EVT_ANIME1		= 0xA3,
		EVT_VISI		= 0xA4,

		EVT_XYZI 		= 0xA5,	/* Struct Editor J ?? */
		EVT_XYI 		= 0xA6,	/* Struct Editor J ?? */
		EVT_XYZ			= 0xA7,	/* Struct Editor J ?? */

		EVT_MOVE		= 0xA8,
		EVT_CMOVE		= 0xA9,
		EVT_MOVA		= 0xAA,
		EVT_TURA		= 0xAB,

		EVT_ANIMW		= 0xAC,

		EVT_FMOVE		= 0xAD,		/* Based on Sin & Cos */
		EVT_ANIME2		= 0xAE,

		EVT_ANIMi1		= 0xAF,
		EVT_CANIM1		= 0xB0,
		EVT_CANMi1		= 0xB1,

		EVT_MSPED		= 0xB2,
		EVT_DIR			= 0xB3,

		EVT_TURNGEN		= 0xB4,	/* Global Turn used by three opcodes ? */
		EVT_TURN		= 0xB5,	/* Regular Turn */
		EVT_DIRA		= 0xB6,	/* Precise Triple Direction (unused) */
		EVT_GETDIR		= 0xB7,	/* Check actions characters taking place */
		EVT_GETAXY		= 0xB8,

		EVT_GETAI		= 0xB9,

		EVT_ANIMi2		= 0xBA,
		EVT_CANIM2		= 0xBB,	/* (not in FF8) */
		EVT_CANMi2		= 0xBC,	/* (not in FF8) */

		EVT_ASPED		= 0xBD,

		EVT_UNK13		= 0xBE,
		/* Stop, Move, Anm Char */

		EVT_CC			= 0xBF,
		EVT_JUMP		= 0xC0,
		EVT_AXYZI		= 0xC1,

		EVT_LADER		= 0xC2,
		EVT_OFST		= 0xC3,

		EVT_OFSTW		= 0xC4,	/* (not in FF8) */
		EVT_TALKR		= 0xC5,
		EVT_SLIDR		= 0xC6,

		EVT_SOLID		= 0xC7,	/* (not in FF8) */

		EVT_PRTYP		= 0xC8,
		EVT_PRTYM		= 0xC9,
		EVT_PRTYE		= 0xCA,	/* ff8 only: set the minimum number of alive members */
		EVT_IFPRTYQ		= 0xCB,
		EVT_IFMEMBQ		= 0xCC,	/* Check the member quantity in a party */

		EVT_MMBud		= 0xCD,
		EVT_MMBLK		= 0xCE,
		EVT_MMBUK		= 0xCF,

		EVT_LINE		= 0xD0,
		EVT_LINON		= 0xD1,
		EVT_MPJPO		= 0xD2,
		EVT_SLINE		= 0xD3,
		EVT_SIN			= 0xD4,	/* ff8 font */
		EVT_COS			= 0xD5,	/* ff8 font */
		EVT_TLKR2		= 0xD6,
		EVT_SLDR2		= 0xD7,
		EVT_PMJMP		= 0xD8,
		EVT_PMJMP2		= 0xD9,	/* (not in FF8) - Struct Editor J ?? */

		EVT_AKAO2		= 0xDA,

		/* Flag cheaking for Chocobo Forest */
		EVT_FCFIX		= 0xDB,	/* (not in FF8) */
		EVT_CCANM		= 0xDC,

		EVT_ANIMB		= 0xDD,	/* it has something with COM function */
		EVT_TURNW		= 0xDE,

		EVT_MPPAL		= 0xDF,	/* Struct Editor J ?? */
		EVT_BGON		= 0xE0,
		EVT_BGOFF		= 0xE1,
		EVT_BGROL		= 0xE2,
		EVT_BGROL2		= 0xE3,	/* (not in FF8) */
		EVT_BGCLR		= 0xE4,	/* (not in FF8) */

		EVT_STPAL		= 0xE5,
		EVT_LDPAL		= 0xE6,
		EVT_CPPAL		= 0xE7,
		EVT_RTPAL		= 0xE8,
		EVT_ADPAL		= 0xE9,	/* (not in FF8) */
		EVT_MPPAL2		= 0xEA,

		EVT_STPLS		= 0xEB,
		EVT_LDPLS		= 0xEC,
		EVT_CPPAL2		= 0xED,
		EVT_RTPAL2		= 0xEE,
		EVT_ADPAL2		= 0xEF,

		EVT_MUSIC		= 0xF0,
		EVT_SOUND		= 0xF1,
		EVT_AKAO		= 0xF2,
		EVT_MUSVT		= 0xF3,
		EVT_MUSVM		= 0xF4,
		EVT_MULCK		= 0xF5,
		EVT_BMUSC		= 0xF6,
		EVT_CHMPH		= 0xF7,
		EVT_PMVIE		= 0xF8,
		EVT_MOVIE		= 0xF9,
		EVT_MVIEF		= 0xFA,
		EVT_MVCAM		= 0xFB,
		EVT_FMUSC		= 0xFC,
		EVT_CMUSC		= 0xFD,	/* FF8 ONLY : Fade previous music */
		EVT_CHMST		= 0xFE,

		EVT_GAMEOVER	= 0xFF,	/* (not working in FF7)(not in FF8) */

		/// <summary>
		/// The first value past the single-byte range, so it never clashes with a real opcode byte.
		/// </summary>
		EVT_UNKNOWN		= 0x100,
		
		/// <summary>
		/// These sit above 0x100 so they cannot be confused with one-byte opcodes.
		/// </summary>
		EVT_SPECIAL_ARROW	= 0xFF5,	/* FF8 ONLY : Change character arrow into other arrows (unused) */
		EVT_SPECIAL_PNAME	= 0xFF6,	/* FF8 ONLY : Change and Return Personality Name Index */
		EVT_SPECIAL_GMSPD	= 0xFF7,	/* FF8 ONLY : Get MAP Number */
		EVT_SPECIAL_SMSPD	= 0xFF8,	/* FF8 ONLY : Set MAP Number */
		EVT_SPECIAL_FLMAT	= 0xFF9,	/* FF8 ONLY : Fold last model animation (unused) */
		EVT_SPECIAL_FLITM	= 0xFFA,	/* FF8 ONLY : Folding Item (unused) */
		EVT_SPECIAL_BTLCK	= 0xFFB,	/* FF8 ONLY : Lock Battle Number - Write On */
		EVT_SPECIAL_MVLCK	= 0xFFC,	/* FF8 ONLY : Jump Music Value with Logic Operation */
		EVT_SPECIAL_SPCNM	= 0xFFD,	/* FF8 ONLY : Do Encount from Pre-Defined Pattern */
		EVT_SPECIAL_RSGLB	= 0xFFE,
		EVT_SPECIAL_CLITM	= 0xFFF,	/* FF8 ONLY : CHECK LIST ITEM IN INV */

		/// <summary>
		/// Formed as EVT_KAWAI (0x28) shifted left by 8 plus the sub-opcode byte, so 0x2801 is
		/// sub-opcode 1 and 0x28FF is sub-opcode 0xFF.
		/// </summary>
		EVT_KAWAI_EYETX		= 0x2800,
		EVT_KAWAI_TRNSP		= 0x2801,
		EVT_KAWAI_AMBNT		= 0x2802,
		EVT_KAWAI_LIGHT		= 0x2806,
		EVT_KAWAI_SBOBJ		= 0x280A,
		EVT_KAWAI_SHINE		= 0x280D,
		EVT_KAWAI_RESET		= 0x28FF,

		/// <summary>
		/// 0xFFFF lies outside every range above, so it cannot match a decoded opcode.
		/// </summary>
		NO_EVT			= 0xFFFF
	}

	/***************************/
	/* Registered Opcodes Only */
	/***************************/

	public enum eventKawaiOpcodes
	{
		/// <summary>
		/// Matches the low byte of EVT_KAWAI_TRNSP (0x2801).
		/// </summary>
		Transparency = 0x1
	}
	
		public enum eventMenusID
	{
		/// <summary>
		/// Values are the menu numbers themselves and leave gaps, so they cannot be treated as a
		/// continuous range.
		/// </summary>
		Credits = 5,
		CharacterNameEdit = 6,
		PartySelect = 7,
		Shop = 8,
		MainMenu = 9,
		SaveScreen = 14
	}

	/**********************/
	/* Event Instructions */
	/**********************/

	/** Event Flow Operations **/
	public enum eventFlowTypes {
		/// <summary>
		/// Numbering follows declaration order from 0, so reordering members changes every flow
		/// type's value.
		/// </summary>
		BASE = 0,
		IF,
		DO_UNTIL,
		ELSE_IF,
		JMP,
		ELSE,
		WHILE,
		GOSUB,
		INFINITE_LOOP
	}

	/** Event Flow Conditions **/
	public enum eventConditions {
		/// <summary>
		/// Numbering follows declaration order from 0, so inserting a member shifts all later
		/// conditions.
		/// </summary>
		EQUAL = 0,
		INEQUAL,
		GREATER,
		LOWER,
		GREATER_OR_EQUAL,
		LOWER_OR_EQUAL,
		AND,
		XOR,
		OR,
		BIT,
		NOT_BIT
	}

	/** Character Party Members **/
	public enum eventPartyCharactersID {
		/// <summary>
		/// Values are the party slot character bytes; 0xfe marks an empty slot.
		/// </summary>
		Cloud = 0x00,
		Barret = 0x01,
		Tifa = 0x02,
		Aerith = 0x03,
		Red13 = 0x04,
		Yuffie = 0x05,
		CaitSith = 0x06,
		Vincent = 0x07,
		Cid = 0x08,
		YoungCloud = 0x09,
		Sephiroth = 0x0a,
		Chocobo = 0x0b,
		None = 0xfe
	}

	/** Character Party Positions **/
	public enum eventPartyMembersID {
		FirstMember = 0x00,
		SecondMember = 0x01,
		ThirdMember = 0x02
	}

	/** Field Engine Keys **/
	public enum eventKeys {
		/// <summary>
		/// Each key is a single bit, so several keys can be OR-ed into one mask and tested with
		/// AND.
		/// </summary>
		NONE = 0x0,			/* no key */
		SPE_ASSIST = 0x1,	/* unknown -- used in "special" opcodes */
		BTN_START = 0x8,	/* start */
		BTN_UP = 0x10,		/* dpad up */
		BTN_RIGHT = 0x20,	/* dpad right */
		BTN_DOWN= 0x40,		/* dpad down */
		BTN_LEFT = 0x80,	/* dpad left */
		SPE_CAMERA = 0x100,	/* unknown -- used in "special" opcodes */
		SPE_TARGET = 0x200,	/* unknown -- used in "special" opcodes */
		BTN_PAGEUP = 0x400,	/* L1 */
		BTN_PAGEDOWN = 0x800,	/* R1 */
		BTN_MENU = 0x1000,	/* select */
		BTN_OK = 0x2000,	/* triangle */
		BTN_CANCEL = 0x4000,	/* square */
		BTN_SWITCH = 0x8000,	/* circle */
	}
	
	/** Movement Type **/
	public enum eventMvtTypes
	{
		Instant = 0,
		Linear,
		Smooth
	}
	
	/** Interpolation Type **/
	public enum eventStepTypes
	{
		/// <summary>
		/// Starts at 1, unlike eventMvtTypes where 0 is Instant, so Linear and Smooth have
		/// different values in the two enums.
		/// </summary>
		Linear = 1,
		Smooth
	}

	public enum eventRotateTypes
	{
		/// <summary>
		/// Values count up from zero in declaration order.
		/// </summary>
		ClockWise,
		AntiClockWise,
		Closest
	}
	
	/** Characters Fade **/
	public enum eventFadeTypes
	{
		/// <summary>
		/// Values start at 3; any other value is not a named fade type.
		/// </summary>
		InstantBlackToScreen = 0x3,
		InstantScreenToBlack = 0x4,
		ColourFadeToScreen = 0x5,
		ScreenToColourFade = 0x6
	}
	
	/** Variables Banks **/
	public enum eventBanks
	{
		/// <summary>
		/// 0 means no bank; 8 to 10 are left unnamed, and GBYTEB resets the count to 11 so that
		/// GWORDF is 15.
		/// </summary>
		NONE = 0,
		GBYTE1,
		GWORD2,
		GBYTE3,
		GWORD4,
		LBYTE5,
		LBYTE6,
		GBYTE7,
		GBYTEB = 11,
		GWORDC,
		GBYTED,
		GWORDE,
		GWORDF
	}
}
